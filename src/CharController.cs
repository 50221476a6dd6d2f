/*
 * Each frame, polls the cross-platform "Health" button and, on the frame it is pressed, calls the
 * health skill on the SkillsController attached to the same object.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CharController : MonoBehaviour {

    SkillsController skillsControllerLink;

	// Use this for initialization
	void Awake () 
    {
        skillsControllerLink = GetComponent<SkillsController>();
	}
	
	// Use this for initialization
	void Start () 
    {
        
	}
	
	void Update () 
    {
        if (CrossPlatformInputManager.GetButtonDown("Health"))
        {
            skillsControllerLink.HealthSkill();
        }
    }
}
