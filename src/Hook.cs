/*
 * Picks up any object tagged "PickAble" that hits the hook by making it a child of the hook, so it
 * follows the hook.
 */
using UnityEngine;

public class Hook : MonoBehaviour
{
    private void OnCollisionEnter(Collision other)
    {

        print("Collision with : " + other.gameObject.name);
        if (other.gameObject.tag == "PickAble")
        {
            Rigidbody rig;
            print("Collisio with obj");
            other.gameObject.transform.parent = this.gameObject.transform;
            rig = other.gameObject.GetComponent<Rigidbody>();
            // The Rigidbody is removed so that physics stops moving the object and its parent's
            // transform carries it instead.
            Destroy(rig);
        }
    }
}
