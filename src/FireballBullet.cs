/*
 * Fireball projectile: it deals a flat 60 to Enemy-layer targets, is destroyed on enemies or
 * terrain, and leaves a two-second particle effect.
 */
using UnityEngine;

public class FireballBullet : MonoBehaviour {

    public GameObject particlePrefab; 

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            collider.gameObject.GetComponent<AICharacter>().TakeDamage(60);
            Destroy(gameObject);
        }

        if (collider.gameObject.layer == LayerMask.NameToLayer("Terrain"))
        {
            Destroy(gameObject);
        }
        // Runs on every contact, since Destroy takes effect only at frame end. Contacts on other
        // layers spawn particles without removing the bullet.
        GameObject particle = Instantiate(particlePrefab,
                                            transform.position,
                                            transform.rotation);
        Destroy(particle, 2f);
    }
}
