/*
 * Dumps the trailer's load by tilting the trailer and opening its door with DOTween, showing sand
 * particles while it does so.
 */
using DG.Tweening;
using UnityEngine;

public class Loader : MonoBehaviour
{
    [Header("Trailer Controlls")]
    public GameObject trailer;
    public GameObject trailerDoor;
	public GameObject sandParticles;

	public void UnloadLoader()
	{
		print("Doing");
		sandParticles.SetActive(true);
		// Tilts to -40 on z over three seconds, then back over three more; SetUpdate(true) runs
		// this tween on unscaled time, which the door tween does not.
		trailer.transform.DOLocalRotate(new Vector3(0, 90, -40), 3).OnComplete(() =>
		{
		    trailer.transform.DOLocalRotate(new Vector3(0, 90, 0), 3);
		}).SetUpdate(true);

		trailerDoor.transform.DOLocalRotate(new Vector3(0, 0, 40), 3).OnComplete(() =>
		{
		    trailerDoor.transform.DOLocalRotate(new Vector3(0, 0, 0), 3);
		    // The particles hide when the door starts to close, about three seconds after the
		    // call.
		    sandParticles.SetActive(false);
		});
	}
}
