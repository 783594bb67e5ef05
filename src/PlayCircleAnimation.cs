/*
 * Plays the attached Animation each time the object is enabled.
 */
using UnityEngine;

public class PlayCircleAnimation : MonoBehaviour
{
	private Animation anim;

	void OnEnable ()
	{
		anim = GetComponent<Animation>();
		anim.Play();
	}
}
