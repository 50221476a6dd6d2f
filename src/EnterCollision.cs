/*
 * On its first collision, draws each contact normal as a debug ray, spawns the explosion prefab at
 * this object's pose, then destroys this object.
 */
using UnityEngine;

public class EnterCollision : MonoBehaviour
{
    public GameObject explosion;
    void OnCollisionEnter(Collision collision)
    {
        foreach(ContactPoint contact in collision.contacts)
        {
            Debug.DrawRay(contact.point, contact.normal, Color.white);
        }
        //EFFECT
        Instantiate(explosion, this.transform.position, this.transform.rotation);
        Destroy(this.gameObject);
    }
}
