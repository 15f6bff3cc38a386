/*
 * Raises or lowers lifter while UI pointer handlers hold moveUp or moveDown. It stops at local Y
 * 2.2 on the way up and -0.2 on the way down.
 */
using UnityEngine;

public class PalletJack : MonoBehaviour
{
    public GameObject lifter;

    bool moveUp = false;
    bool moveDown = false;

    public float moveSpeed = 2;

	private void FixedUpdate()
	{
		if (moveUp)
		{
			 print("Lifter y: " + lifter.transform.position.y);

			 // The return ends the whole of FixedUpdate, so while both flags are held at the top,
			 // the down branch is skipped as well.
			 if (lifter.transform.localPosition.y >= 2.2f)
			 {
			 	return;
			 }
			
			// The move uses lifter's own up axis, but the limits check localPosition in parent
			// space.
			lifter.transform.Translate(Vector3.up * Time.deltaTime * moveSpeed);
		}

		if (moveDown)
		{
			print("Lifter y: " + lifter.transform.position.y);

			if (lifter.transform.localPosition.y <= -0.2f)
			{
				return;
			}

			lifter.transform.Translate(Vector3.down * Time.deltaTime * moveSpeed);
		}
	}

    public void UpPointerDown()
    {
        moveUp = true;
    }

    public void UpPointerUp()
    {
        moveUp = false;
    }

    public void DownPointerDown()
    {
        moveDown = true;
    }

    public void DownPointerUp()
    {
        moveDown = false;
    }
}
