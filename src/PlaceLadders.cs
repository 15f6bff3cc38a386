/*
 * Keeps a queue of three staged ladder pieces: slot 0 at pos3, slot 1 at pos2 and slot 2 at pos1.
 * Each laddertag collider that enters receives the slot 0 piece on its own pose. The other pieces
 * then shift forward one slot, and a new piece is pulled from ladders into slot 2. Every fifth
 * placement lowers the stack, and placements past 40 complete the level.
 */
using UnityEngine;
using DG.Tweening;

public class PlaceLadders : MonoBehaviour
{
    public string laddertag;
    public Transform ladders;

    public Transform pos1, pos2, pos3;

    Transform temp;
    Transform[] at_pos = new Transform[3];

    GameManager gm;

    int no;

    void Start()
    {
        NewPostion(pos3, 0);
        NewPostion(pos2, 1);
        NewPostion(pos1, 2);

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
            // Disabling the MeshCollider stops the same target from triggering twice.
            other.GetComponent<MeshCollider>().enabled = false;

            at_pos[0].SetParent(other.transform.parent);

            at_pos[0].DOMove(other.transform.position, 0.25f).SetEase(Ease.Linear);

            at_pos[0].DORotate(other.transform.eulerAngles, 0.25f).SetEase(Ease.Linear);

            at_pos[0].DOScale(other.transform.localScale, 0.25f).SetEase(Ease.Linear);

            at_pos[1].DOLocalMove(pos3.localPosition, 0.25f).SetEase(Ease.Linear);

            // The tweens above start on the old slot 0 piece before it is overwritten, so the
            // order of these steps matters.
            at_pos[0] = at_pos[1];

            at_pos[2].DOLocalMove(pos2.localPosition, 0.25f).SetEase(Ease.Linear);
            at_pos[1] = at_pos[2];

            NewPostion(pos1, 2);

			no++;

			if (no % 5 == 0)
			{
				ladders.DOLocalMoveY(ladders.localPosition.y - 0.4f, 0.25f);
			}

			// True for every placement from the 41st on, so each later placement also sets
			// notallowgameover and invokes latelevelcomplete.
			if (no > 40)
			{
				gm.notallowgameover = true;
				Invoke("latelevelcomplete", 2);
			}
		}
    }

    public void NewPostion(Transform pos, int index)
    {
        if (ladders.transform.childCount > 0)
        {
            temp = ladders.transform.GetChild(0);
            temp.SetParent(transform.parent);
            at_pos[index] = temp;
            temp.DOLocalMove(pos.localPosition, 0.25f).SetEase(Ease.Linear);

		}
    }
}
