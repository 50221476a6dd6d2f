/*
 * Counts DestroyDown seconds down while destroyable is true, then destroys the object; a zero or
 * negative DestroyDown destroys it on the first Update.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    public float DestroyDown;

    public bool destroyable;

    float DestroyTimer;
	void Start ()
    {
        DestroyTimer = DestroyDown;
    }


    void Update ()
    {
	    if (DestroyTimer > 0 && destroyable == true)
        {
            DestroyTimer -= Time.deltaTime;
        } 
        
        // Clamping any overshoot to zero lets the exact equality test below fire.
        if (DestroyTimer < 0)
        {
            DestroyTimer = 0;
        }
        
        if (DestroyTimer == 0)
        {
            Destroy(this.gameObject);
        }
	}


}
