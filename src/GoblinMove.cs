using UnityEngine;

public class GoblinMove : MonoBehaviour
{

	public float goblinMoveSpeed;
	Animator anim;
	Transform tform;

	void Awake ()
	{

		// The Animator sits on a child model. It and the transform are cached once in Awake.
		anim = GetComponentInChildren<Animator>();
		tform = transform;

	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
