/*
 * A Unity component that carries a single flag, ExtensibleKinematic, which can be edited in the
 * Inspector.
 */
using UnityEngine;
using DG.Tweening;

public class UltimateRopeLink : MonoBehaviour
{
	public bool ExtensibleKinematic;
}
