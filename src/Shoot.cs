/*
 * Declares an empty MonoBehaviour with no fields, state or behaviour.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
		
    public class Shoot : MonoBehaviour
    {
	}
