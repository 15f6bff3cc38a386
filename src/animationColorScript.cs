/*
 * From Start onward, fades this object's material between green and red, 2 s per fade, without
 * end.
 */
using UnityEngine;
using DG.Tweening;

public class animationColorScript : MonoBehaviour 
{


	bool value;
	Color color;
	// Use this for initialization
	void Start () {
			value = false;
			color = Color.green;

			Rchange (color);
	}

	void change()
	{
		value = true;
	}

	void Rchange(Color colorr)
	{
		GetComponent<MeshRenderer> ().material.DOColor (colorr, 2f).OnComplete (() => 
			{
				// Rchange clears value, so the callback picks red, then sets value true so the
				// next callback picks green.
				if (!value) {
					Rchange (Color.red);
					value = true;
				} else {
					Rchange (Color.green);
					value = false;
				}
			});
		value = false;
	}
}
