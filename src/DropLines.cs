/*
 * Feeds ladder pieces from the children of ladders into two staging slots, at_pos[0] at pos1 and
 * at_pos[1] at pos2. When a collider with laddertag enters, each staged piece slides to pos3 or
 * pos4. It then reparents and tweens onto the pose of the entering object's child 1 or child 0,
 * and its slot is refilled. Every fifth placement lowers the stack, and the 15th completes the
 * level.
 */
using UnityEngine;
using DG.Tweening;

public class DropLines : MonoBehaviour
{
    public string laddertag;
    public Transform ladders;

    public Transform pos1, pos2, pos3, pos4;

    Transform temp;
    Transform[] at_pos = new Transform[4];

    GameManager gm;

	int no;

	void Start()
	{
		NewPostion(pos1, 0);
		NewPostion(pos2, 1);

		gm = FindObjectOfType<GameManager>();
	}
	
	void latelevelcomplete()
	{
		gm.LevelComplete();

	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag(laddertag))
		{
			// Disabling the collider stops the same target from triggering again.
			other.GetComponent<BoxCollider>().enabled = false;

			at_pos[0].DOLocalMove(pos3.localPosition, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
			{
				at_pos[0].SetParent(other.transform.parent);
				at_pos[0].DOMove(other.transform.GetChild(1).position, 0.25f).SetEase(Ease.Linear);
				at_pos[0].DORotate(other.transform.GetChild(1).eulerAngles, 0.25f).SetEase(Ease.Linear);
				at_pos[0].DOScale(other.transform.GetChild(1).localScale, 0.25f).SetEase(Ease.Linear);

				// The slot is refilled only in OnComplete, after the 0.5 s slide has finished.
				NewPostion(pos1, 0);

			});


			at_pos[1].DOLocalMove(pos4.localPosition, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
			{
				at_pos[1].SetParent(other.transform.parent);
				at_pos[1].DOMove(other.transform.GetChild(0).position, 0.5f).SetEase(Ease.Linear);
				at_pos[1].DORotate(other.transform.GetChild(0).eulerAngles, 0.5f).SetEase(Ease.Linear);
				at_pos[1].DOScale(other.transform.GetChild(0).localScale, 0.5f).SetEase(Ease.Linear);

				NewPostion(pos2, 1);

			});


			no++;
			// Placements 5, 10 and 15 each lower the remaining stack by 0.4.
			if (no%5==0)
            {
				ladders.DOLocalMoveY(ladders.localPosition.y - 0.4f, 0.25f);
            }

			// Completes after the 15th placement.
			if (no==15)
			{
				Invoke("latelevelcomplete", 2);
			}	
		}
	}

	/// <summary>
	/// Moves the first child of ladders out as a sibling of this object, stores it in slot index
	/// and slides it to pos's local position in that new parent's space; if ladders is empty,
	/// nothing happens.
	/// </summary>
	public void NewPostion(Transform pos, int index)
    {
        if (ladders.transform.childCount>0)
        {
			temp = ladders.transform.GetChild(0);
			temp.SetParent(transform.parent);
			at_pos[index] = temp;
			temp.DOLocalMove(pos.localPosition, 0.5f).SetEase(Ease.Linear);


		}
    }



}
