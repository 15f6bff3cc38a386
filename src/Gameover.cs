/*
 * Ends the game through GameManager whenever this object's trigger stays in contact with a
 * collider tagged "Over".
 */
using UnityEngine;

public class Gameover : MonoBehaviour
{
    private GameManager gm;

    void Start()
    {
        gm = FindObjectOfType<GameManager>();
    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity calls this on each physics step for each overlapping collider, so Gameover can be
    /// called many times.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Over")
        {
            gm.Gameover();
        }
    }
}
