/*
 * Moves the player in the XZ plane from the Horizontal and Vertical input axes, turning toward the
 * input direction and walking at CharStat.PlayerSpeed.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MovePlayer : MonoBehaviour 
{
	
	public float moveSpeed;
	Vector3 dir;
	Animator anim;
	Transform tform;
    CharStat charStatLink;

    void Awake()
    {
        anim = GetComponentInChildren<Animator>();
        charStatLink = FindObjectOfType<CharStat>();
        tform = transform;
    }
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

        float moveHorizontal = CrossPlatformInputManager.GetAxis("Horizontal");
        float moveVertical = CrossPlatformInputManager.GetAxis("Vertical");

        dir.x = moveHorizontal;
        dir.z = moveVertical;

        tform.LookAt(tform.position + dir / 2);
        // Each step is capped at PlayerSpeed * Time.deltaTime, and dir.y stays 0. A diagonal input
        // gives a magnitude of up to about 1.41, so the animator value below is clamped to 1.
        tform.position = Vector3.MoveTowards(tform.position, 
                                             tform.position + tform.forward * dir.magnitude, 
                                             charStatLink.PlayerSpeed * Time.deltaTime);

        anim.SetFloat("speed", Mathf.Clamp01(dir.magnitude));

	}
}
