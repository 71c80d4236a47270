/*
 * Starts Functions.FadeIn as soon as the object wakes, fading the scene in.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
	private void Awake ()
	{
		StartCoroutine (Functions.FadeIn ());
	}
}
