using UnityEngine;

/// <summary>
/// Spinning pickup. It turns a little each physics step. When the Player layer enters its trigger,
/// it adds one potion to HealthPotion, plays a two-second particle effect and removes itself.
/// </summary>
public class HealthFlask : MonoBehaviour {

    HealthPotion healthPotionLink;
    public GameObject particlePrefab;

    void Awake()
    {
        healthPotionLink = FindObjectOfType<HealthPotion>();
    }

    void FixedUpdate()
    {
        transform.Rotate(new Vector3(0.5f, 3, 0.5f));
    }

    void OnTriggerEnter (Collider other)
    {
        if(other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            healthPotionLink.PlusCurrentNumbers();
            GameObject particle = Instantiate(particlePrefab, 
                                        transform.position, 
                                        transform.rotation);
            Destroy(particle, 2f);
            Destroy(gameObject);  
        }
    }
	
}
