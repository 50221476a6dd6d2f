using UnityEngine;

public class GoblinMove : MonoBehaviour
{

	public float goblinMoveSpeed;
	Animator anim;
	Transform tform;
	Transform player;

	void Awake ()
	{

		// The Animator sits on a child model. It and the transform are cached once in Awake.
		anim = GetComponentInChildren<Animator>();
		tform = transform;

	}

	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Walks straight at the hero at its own height, turned toward it, as MovePlayer moves the hero.
		Vector3 target = player.position;
		target.y = tform.position.y;
		tform.LookAt(target);
		anim.SetFloat("speed", Mathf.Clamp01(Vector3.Distance(tform.position, target)));
		tform.position = Vector3.MoveTowards(tform.position, target, goblinMoveSpeed * Time.deltaTime);
	}
}
