/*
 * Holds the player's profile in statics shared across scenes, shows it on a TextMesh, and saves
 * and loads it through PlayerPrefs.
 */
using UnityEngine; using System.Collections;
public class PlayerStats : MonoBehaviour {
	public static string characterName;
	public static int cardio, energy, funds, skill, speed, strength, win;
	public static int lose, timeUntilFight, prizeMoney;
	public static int hair, skin;
	
	void Start () {
		UpdateDisplay();
	}
	
	void UpdateDisplay () {
		TextMesh txt = GetComponent<TextMesh>();
		txt.text = characterName;
		txt.text += "\n\n" + cardio;
		txt.text += "\n" + energy;
		txt.text += "\n" + skill;
		txt.text += "\n" + speed;
		txt.text += "\n" + strength;
		txt.text += "\nW" + win + " | L" + lose;
		txt.text += "\n$" + funds;
		// Writes to a separate object named DayText, which must exist in the scene.
		GameObject.Find("DayText").GetComponent<TextMesh>().text = "DAYS LEFT\n" + timeUntilFight;
	}
	
	public static void Save () {
		if (characterName == null) {
			characterName = "PLAYER 1";
		}
		// Save keeps the five stats between 1 and 100, so energy lowered to 0 by knockdowns is
		// stored as 1.
		cardio = Mathf.Clamp(cardio, 1, 100);
		energy = Mathf.Clamp(energy, 1, 100);
		skill = Mathf.Clamp(skill, 1, 100);
		speed = Mathf.Clamp(speed, 1, 100);
		strength = Mathf.Clamp(strength, 1, 100);
		PlayerPrefs.SetString("Name", characterName);
		PlayerPrefs.SetInt("Cardio", cardio);
		PlayerPrefs.SetInt("Energy", energy);
		PlayerPrefs.SetInt("Funds", funds);
		PlayerPrefs.SetInt("Skill", skill);
		PlayerPrefs.SetInt("Speed", speed);
		PlayerPrefs.SetInt("Strength", strength);
		PlayerPrefs.SetInt("Win", win);
		PlayerPrefs.SetInt("Lose", lose);
		PlayerPrefs.SetInt("Hair", hair);
		PlayerPrefs.SetInt("Skin", skin);
		PlayerPrefs.Save();
	}
	
	public static void Load () {
		// Missing keys read as 0 or an empty string; timeUntilFight and prizeMoney are not among
		// the keys, so they are kept only in memory.
		characterName = PlayerPrefs.GetString("Name");
		cardio = PlayerPrefs.GetInt("Cardio");
		energy = PlayerPrefs.GetInt("Energy");
		funds = PlayerPrefs.GetInt("Funds");
		skill = PlayerPrefs.GetInt("Skill");
		speed = PlayerPrefs.GetInt("Speed");
		strength = PlayerPrefs.GetInt("Strength");
		win = PlayerPrefs.GetInt("Win");
		lose = PlayerPrefs.GetInt("Lose");
		hair = PlayerPrefs.GetInt("Hair");
		skin = PlayerPrefs.GetInt("Skin");
	}
}
