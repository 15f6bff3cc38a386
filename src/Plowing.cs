/*
 * Turns each object tagged "Plowing" that enters this trigger into a ploughed piece. The piece is
 * retagged so it counts only once, its collider and material are swapped, and it grows upward from
 * zero scale. A static tally of all pieces drives the progress percentage, and the level completes
 * when the tally reaches total.
 */
using DG.Tweening;
using UnityEngine;

public class Plowing : MonoBehaviour
{
    public Material mat;
    
    private Vector3 originalScale;
    private GameManager gm;
    public int level;
    /// <summary>
    /// Static, so every Plowing in the scene adds to one shared tally; each instance's Start resets
    /// it to zero.
    /// </summary>
    static int count = 0;
    public int total = 40;
    // Start is called before the first frame update
    void Start()
    {
        count = 0;
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {

        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Plowing")
        {
            other.gameObject.tag = "Un";
            other.gameObject.GetComponent<BoxCollider>().enabled= false;
            other.gameObject.GetComponent<MeshCollider>().enabled = true;
            other.gameObject.GetComponent<MeshRenderer>().material = mat;
                originalScale = other.gameObject.transform.localScale;
                // Zero-duration tweens snap the piece to local y -0.518 and to zero scale; it then
                // grows over 0.3 seconds to its original x and z, with y 200.
                other.gameObject.transform.DOLocalMoveY(-0.518f,0);
                other.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0).SetEase(Ease.Linear);
                other.gameObject.transform.DOScale(new Vector3(originalScale.x, 200, originalScale.z), 0.3f).SetEase(Ease.Linear);
           
           
            count++;
            // With total 40, the 10th piece gives 25%. The int cast floors, so the 39th gives 97
            // rather than 97.5.
            float value =   (((float)count) / ((float)total)) *100f;
          
            gm.ProgressText.DOText(((int)value) + "%",0).SetEase(Ease.Linear);

            // With total 40, this is first true on the 40th piece, since count must exceed 39.
            if (count >total -1)
            {
                gm.FC = 'P';
                gm.LevelComplete();
            }
            
        }
    }
}
