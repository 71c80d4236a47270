/*
 * Sets this music source's volume every frame from the global fade, and mutes it while music is
 * off.
 */
using UnityEngine;

public class AudioVolume : MonoBehaviour
{
	public float maxVolume;
	
	private AudioSource source;
	
	private void Awake ()
	{
		source = GetComponent<AudioSource>();
		source.volume = 0f;
	}
	
	private void Update ()
	{
		if (Functions.musicOff)
			source.volume = 0f;
		else
			source.volume = maxVolume * (1f - (Functions.fadeAlpha / 250f));
	}
}
