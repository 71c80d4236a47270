/*
 * One script serves every button, and each button picks its action by its GameObject's name. A
 * press pops the button's scale and then does one of these: loads a scene through
 * Functions.LoadLevel, sends a punch to the player, spends gym turns and funds, toggles audio, or
 * opens an outside page. Some scene changes go through the "Ads" scene, with Functions.adsAfter
 * recording the scene meant to follow. Refused actions play noSound and return early, so the click
 * sound plays only for accepted ones.
 */
using UnityEngine;
using System.Collections;

public class Button : MonoBehaviour
{
	public AudioClip clickSound;
	public AudioClip noSound;
	
	/// <summary>
	/// Set by OnApplicationPause, so the link coroutines can tell whether the app link took the
	/// user out of the game.
	/// </summary>
	private bool leftApp;
	private float scale, startScale;
	private GameObject toggleOffGO;
	private GameObject toggleOnGO;
	
	private void Start ()
	{
		startScale = transform.localScale.x;
		scale = startScale;
		
		// Toggle buttons need children named "IconOn" and "IconOff". Their visibility mirrors the
		// current audio flag.
		if (name.Contains ("Toggle"))
		{
			toggleOnGO = transform.Find ("IconOn").gameObject;
			toggleOffGO = transform.Find ("IconOff").gameObject;
		}
		
		switch (name)
		{
		case "ButtonToggleMusic":
			toggleOnGO.SetActive (!Functions.musicOff);
			toggleOffGO.SetActive (Functions.musicOff);
			break;
		case "ButtonToggleSoundFX":
			toggleOnGO.SetActive (!Functions.soundFXOff);
			toggleOffGO.SetActive (Functions.soundFXOff);
			break;
		}
	}
	
	private void LateUpdate ()
	{
		scale = Mathf.Lerp (scale, startScale, Time.deltaTime * 3f);
		transform.localScale = Vector3.one * scale;
	}
	
	private void OnMouseDown ()
	{
		if (toggleOffGO)
			toggleOffGO.SetActive (false);
		if (toggleOnGO)
			toggleOnGO.SetActive (true);
	
		scale = startScale * 1.2f;
		
		switch (name)
		{
		case "ButtonContract":
			PlayerStats.Save ();
			// The collider is disabled so a second tap cannot start another scene load while this
			// one runs.
			GetComponent<Collider>().enabled = false;
			StartCoroutine (Functions.LoadLevel ("Contract"));
			break;
		case "ButtonBelvotro":
			OpenGooglePlay ();
			break;
		case "ButtonOpenFacebook":
			StartCoroutine (OpenFacebook ());
			break;
		case "ButtonFight":
			// adsAfter holds the scene to continue to once the "Ads" scene has been shown.
			Functions.adsAfter = "Fight";
			GetComponent<Collider>().enabled = false;
			StartCoroutine (Functions.LoadLevel ("Ads"));
			break;
		case "ButtonFightLeft":
			// Punches are ignored while GameLogic.gameOver is true, which covers both the intro
			// and the end of the bout.
			if (!GameLogic.gameOver)
				GameObject.Find ("Player").SendMessage ("Punch", true);
			break;
		case "ButtonFightRight":
			if (!GameLogic.gameOver)
				GameObject.Find ("Player").SendMessage ("Punch", false);
			break;
		case "ButtonGym":
			PlayerStats.Save ();
			GetComponent<Collider>().enabled = false;
			StartCoroutine (Functions.LoadLevel ("Gym"));
			break;
		case "ButtonGymCardio":
			// Training costs 100 funds and one step of timeUntilFight. The gain is half the energy
			// rounded up, so energy 5 adds 3. Energy then drops by one but never below 1.
			if (PlayerStats.timeUntilFight <= 0 || PlayerStats.funds < 100)
			{
				Functions.PlaySound (noSound, 0.1f, 1f);
				return;
			}
			PlayerStats.funds -= 100;
			PlayerStats.cardio += Mathf.CeilToInt (PlayerStats.energy * 0.5f);
			PlayerStats.energy = Mathf.Clamp (PlayerStats.energy - 1, 1, 12);
			PlayerStats.timeUntilFight = Mathf.Clamp (PlayerStats.timeUntilFight - 1, 0, 10);
			PlayerStats.Save ();
			// The stats display is refreshed by message, so it must be a GameObject named
			// "PlayerStats".
			GameObject.Find ("PlayerStats").SendMessage ("UpdateDisplay");
			break;
		case "ButtonGymRest":
			if (PlayerStats.timeUntilFight <= 0)
			{
				Functions.PlaySound (noSound, 0.1f, 1f);
				return;
			}
			// Resting is free and adds 5 energy, capped at 12, so energy 9 becomes 12. It still
			// uses up one step of timeUntilFight.
			PlayerStats.energy = Mathf.Clamp (PlayerStats.energy + 5, 1, 12);
			PlayerStats.timeUntilFight--;
			PlayerStats.Save ();
			GameObject.Find ("PlayerStats").SendMessage ("UpdateDisplay");
			break;
		case "ButtonGymSkill":
			if (PlayerStats.timeUntilFight <= 0 || PlayerStats.funds < 100)
			{
				Functions.PlaySound (noSound, 0.1f, 1f);
				return;
			}
			PlayerStats.funds -= 100;
			PlayerStats.skill += Mathf.CeilToInt (PlayerStats.energy * 0.5f);
			PlayerStats.energy = Mathf.Clamp (PlayerStats.energy - 1, 1, 12);
			PlayerStats.timeUntilFight = Mathf.Clamp (PlayerStats.timeUntilFight - 1, 0, 10);
			PlayerStats.Save ();
			GameObject.Find ("PlayerStats").SendMessage ("UpdateDisplay");
			break;
		case "ButtonGymSpeed":
			if (PlayerStats.timeUntilFight <= 0 || PlayerStats.funds < 100)
			{
				Functions.PlaySound (noSound, 0.1f, 1f);
				return;
			}
			PlayerStats.funds -= 100;
			PlayerStats.speed += Mathf.CeilToInt (PlayerStats.energy * 0.5f);
			PlayerStats.energy = Mathf.Clamp (PlayerStats.energy - 1, 1, 12);
			PlayerStats.timeUntilFight = Mathf.Clamp (PlayerStats.timeUntilFight - 1, 0, 10);
			PlayerStats.Save ();
			GameObject.Find ("PlayerStats").SendMessage ("UpdateDisplay");
			break;
		case "ButtonGymStrength":
			if (PlayerStats.timeUntilFight <= 0 || PlayerStats.funds < 100)
			{
				Functions.PlaySound (noSound, 0.1f, 1f);
				return;
			}
			PlayerStats.funds -= 100;
			PlayerStats.strength += Mathf.CeilToInt (PlayerStats.energy * 0.5f);
			PlayerStats.energy = Mathf.Clamp (PlayerStats.energy - 1, 1, 12);
			PlayerStats.timeUntilFight = Mathf.Clamp (PlayerStats.timeUntilFight - 1, 0, 10);
			PlayerStats.Save ();
			GameObject.Find ("PlayerStats").SendMessage ("UpdateDisplay");
			break;
		case "ButtonLoad":
			// Loads the saved fighter before heading through the ads to the Contract scene.
			PlayerStats.Load ();
			Functions.adsAfter = "Contract";
			GetComponent<Collider>().enabled = false;
			StartCoroutine (Functions.LoadLevel ("Ads"));
			break;
		case "ButtonOpenTwitter":
			StartCoroutine (OpenTwitter ());
			break;
		case "ButtonPlay":
			Functions.adsAfter = "Setup";
			GetComponent<Collider>().enabled = false;
			StartCoroutine (Functions.LoadLevel ("Ads"));
			break;
		case "ButtonPoster":
			PlayerStats.Save ();
			GetComponent<Collider>().enabled = false;
			StartCoroutine (Functions.LoadLevel ("Poster"));
			break;
		case "ButtonResult":
			PlayerStats.Save ();
			GetComponent<Collider>().enabled = false;
			StartCoroutine (Functions.LoadLevel ("Result"));
			break;
		case "ButtonTitle":
			GetComponent<Collider>().enabled = false;
			StartCoroutine (Functions.LoadLevel ("Title"));
			break;
		case "ButtonToggleMusic":
			// Flip the flag, then show the icon that matches its new state.
			Functions.musicOff = !Functions.musicOff;
			toggleOnGO.SetActive (!Functions.musicOff);
			toggleOffGO.SetActive (Functions.musicOff);
			break;
		case "ButtonToggleSoundFX":
			Functions.soundFXOff = !Functions.soundFXOff;
			toggleOnGO.SetActive (!Functions.soundFXOff);
			toggleOffGO.SetActive (Functions.soundFXOff);
			break;
		}
		
		// Reached only by actions that were not refused.
		Functions.PlaySound (clickSound, 0.1f, 1f);
	}
	
	private void OpenItch ()
	{
		Application.OpenURL ("https://belvotro.itch.io");
	}
	
	private void OpenGooglePlay ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Belvotro&hl=en");
	}
	
	private IEnumerator OpeniTunes ()
	{
		leftApp = false;
		Application.OpenURL ("itms://itunes.apple.com/us/artist/example-developer/id000000000");
		
		yield return new WaitForSeconds (1f);
		
		if (leftApp)
			leftApp = false;
		else
			Application.OpenURL ("https://itunes.apple.com/us/artist/example-developer/id000000000");
	}
	
	private IEnumerator OpenTwitter ()
	{
		// Try the app link first. If the app opens, the pause sets leftApp within the second
		// waited. Otherwise the web page opens as a fallback. leftApp is cleared before each try,
		// so a pause from an earlier use does not count.
		leftApp = false;
		Application.OpenURL ("twitter://user?screen_name=@ExampleDev");
		
		yield return new WaitForSeconds (1f);
		
		if (leftApp)
			leftApp = false;
		else
			Application.OpenURL ("https://twitter.com/ExampleDev");
	}
	
	private IEnumerator OpenFacebook ()
	{
		leftApp = false;
		Application.OpenURL ("fb://page/000000000000000");
		
		yield return new WaitForSeconds (1f);
		
		if (leftApp)
			leftApp = false;
		else
			Application.OpenURL ("https://www.facebook.com/ExampleDev");
	}
	
	/// <summary>
	/// Any pause or resume sets the flag.
	/// </summary>
	private void OnApplicationPause ()
	{
		leftApp = true;
	}
}
