/*
 * Shared state and helpers of the game: the scene that follows the "Ads" scene, the audio flags,
 * the screen fade, sound effects, scene changes behind a fade, the camera shake, and saving the
 * audio flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public static class Functions
{
	public static string adsAfter;
	public static bool musicOff;
	public static bool soundFXOff;
	
	/// <summary>
	/// 250 is fully faded out, 0 is clear.
	/// </summary>
	public static float fadeAlpha;
	
	// A whole fade takes half a second.
	private const float fadeSpeed = 500f;
	
	/// <summary>
	/// Plays the clip once at a pitch up to pitchSpread above or below normal; nothing while sound
	/// effects are off.
	/// </summary>
	public static void PlaySound (AudioClip clip, float pitchSpread, float volume = 1f)
	{
		if (soundFXOff)
			return;
		
		GameObject sound = new GameObject ("Sound");
		AudioSource source = sound.AddComponent<AudioSource>();
		source.pitch = Random.Range (1f - pitchSpread, 1f + pitchSpread);
		source.PlayOneShot (clip, volume);
		Object.Destroy (sound, clip.length);
	}
	
	/// <summary>
	/// Fades out, then loads the scene.
	/// </summary>
	public static IEnumerator LoadLevel (string level)
	{
		// Each fade counts on its own, so a fade-out started during a fade-in still ends.
		for (float alpha = fadeAlpha; alpha < 250f; alpha += Time.deltaTime * fadeSpeed)
		{
			fadeAlpha = alpha;
			yield return null;
		}
		fadeAlpha = 250f;
		
		SceneManager.LoadScene (level);
	}
	
	public static IEnumerator FadeIn ()
	{
		for (float alpha = 250f; alpha > 0f; alpha -= Time.deltaTime * fadeSpeed)
		{
			fadeAlpha = alpha;
			yield return null;
		}
		fadeAlpha = 0f;
	}
	
	/// <summary>
	/// Shakes the main camera by up to amount each frame for duration seconds, then puts it back.
	/// </summary>
	public static IEnumerator ShakeCamera (float duration, float amount)
	{
		Transform cam = Camera.main.transform;
		Vector3 start = cam.position;
		
		for (float time = 0f; time < duration; time += Time.deltaTime)
		{
			cam.position = start + new Vector3 (Random.Range (-amount, amount), Random.Range (-amount, amount), 0f);
			yield return null;
		}
		cam.position = start;
	}
	
	public static void Save ()
	{
		PlayerPrefs.SetInt ("MusicOff", musicOff ? 1 : 0);
		PlayerPrefs.SetInt ("SoundFXOff", soundFXOff ? 1 : 0);
		PlayerPrefs.Save ();
	}
	
	public static void Load ()
	{
		musicOff = PlayerPrefs.GetInt ("MusicOff") == 1;
		soundFXOff = PlayerPrefs.GetInt ("SoundFXOff") == 1;
	}
}
