/*
 * The "Ads" scene's script. No ad is shown: it goes straight on to the scene that
 * Functions.adsAfter names.
 */
using UnityEngine;

public class Ads : MonoBehaviour
{
	private void Start ()
	{
		StartCoroutine (Functions.LoadLevel (Functions.adsAfter));
	}
}
