/*
 * Cooldown timer: Use resets elapsed time to zero, Update adds frame time until it reaches maxCD,
 * and isReadyForUse reports whether it has; it starts ready.
 */
using UnityEngine;

public class SkillCD : MonoBehaviour {

	public float maxCD;
	private float currentCD;
	public bool isReadyForUse;

	public float CurrentCD
	{
		get { return currentCD; }
	}

	protected virtual void Start()
	{
		currentCD = maxCD;
	}
	
	// Update is called once per frame
	protected virtual void Update()
	{
		if (currentCD < maxCD)
		{
			currentCD += Time.deltaTime;
			isReadyForUse = false;
		} else
			isReadyForUse = true;
	}

	public virtual void Use()
	{
		currentCD = 0;
	}
}
