/*
 * Generates one candidate opponent scaled to the player's record and shows its name, record and
 * prize. Clicking it copies the candidate into Opponent's statics and sets the player's prize and
 * days until the fight.
 */
using UnityEngine; using System.Collections;
public class OpponentStats : MonoBehaviour {
	public GameObject button;
	
	private string characterName;
	private int cardio, energy, skill, speed, strength, win, lose, fightIn, prizeMoney;
	
	void Start () {
		characterName = FirstName() + " " + LastName();
		// The record is the player's own wins and losses plus 0 to 4 each.
		win = PlayerStats.win + Random.Range(0, 5);
		lose = PlayerStats.lose + Random.Range(0, 5);
		int total = win + lose;
		// Each stat is the record total times 1 or 2: a 5 and 1 record gives 6 or 12 per stat, and
		// a 0 and 0 record gives all zeros.
		cardio = total * Random.Range(1, 3);
		energy = total * Random.Range(1, 3);
		skill = total * Random.Range(1, 3);
		speed = total * Random.Range(1, 3);
		strength = total * Random.Range(1, 3);
		int totalOpponent = cardio + energy + skill + speed + strength;
		int totalPlayer = PlayerStats.cardio + PlayerStats.energy + PlayerStats.skill + PlayerStats.speed + PlayerStats.strength;
		// The days before the fight are the gap between the two stat sums, kept between 3 and 9;
		// the prize is ten times the opponent's sum plus 50, so a sum of 45 pays $500.
		fightIn = Mathf.Clamp(Mathf.Abs(totalOpponent - totalPlayer), 3, 9);
		prizeMoney = totalOpponent * 10 + 50;
		GetComponent<TextMesh>().text = characterName;
		transform.Find("Record").GetComponent<TextMesh>().text = "W" + win + " | L" + lose;
		transform.Find("Prize").GetComponent<TextMesh>().text = "$" + prizeMoney;
	}
	
	string FirstName () {
		// Range(0, 20) yields 0 to 19, so every roll matches a case and the empty fallback is not
		// reached.
		switch (Random.Range(0, 20)) {
			case 0: return "John";
			case 1: return "Jack";
			case 2: return "Jake";
			case 3: return "James";
			case 4: return "Joe";
			case 5: return "Jim";
			case 6: return "Matt";
			case 7: return "Steve";
			case 8: return "Bob";
			case 9: return "Mike";
			case 10: return "Adam";
			case 11: return "David";
			case 12: return "Dave";
			case 13: return "Liam";
			case 14: return "Kurt";
			case 15: return "Levin";
			case 16: return "Barry";
			case 17: return "Harry";
			case 18: return "Danny";
			case 19: return "Frank";
		}
		return string.Empty;
	}
	
	string LastName () {
		switch (Random.Range(0, 20)) {
			case 0: return "Johnson";
			case 1: return "Jackson";
			case 2: return "Davidson";
			case 3: return "Jameson";
			case 4: return "Evans";
			case 5: return "Smith";
			case 6: return "Jones";
			case 7: return "Williams";
			case 8: return "Davies";
			case 9: return "Taylor";
			case 10: return "Brown";
			case 11: return "Wilson";
			case 12: return "Thomas";
			case 13: return "Walker";
			case 14: return "Roberts";
			case 15: return "Wright";
			case 16: return "Thompson";
			case 17: return "Hughes";
			case 18: return "Edwards";
			case 19: return "Wood";
		}
		return string.Empty;
	}
	
	void OnMouseDown () {
		button.SetActive(true);
		// Moves the Select marker to this entry's height to show which opponent is picked.
		transform.parent.Find("Select").position = new Vector3(-0.38f, transform.position.y, 1.54f);
		Opponent.characterName = characterName;
		Opponent.cardio = cardio;
		Opponent.energy = energy;
		Opponent.skill = skill;
		Opponent.speed = speed;
		Opponent.strength = strength;
		Opponent.win = win;
		Opponent.lose = lose;
		Opponent.hair = Random.Range(0, 4);
		Opponent.skin = Random.Range(0, 4);
		PlayerStats.prizeMoney = prizeMoney;
		PlayerStats.timeUntilFight = fightIn;
	}
}
