/*
 * Builds the fight poster from both boxers' names and records; both names must be set, since
 * ToUpper is called on them.
 */
using UnityEngine; using System.Collections;
public class Poster : MonoBehaviour {
	
	void Start () {
		TextMesh txt = GetComponent<TextMesh>();
		txt.text = PlayerStats.characterName.ToUpper();
		txt.text += "\nW" + PlayerStats.win + " | L" + PlayerStats.lose;
		txt.text += "\n\n\n\n" + Opponent.characterName.ToUpper();
		txt.text += "\nW" + Opponent.win + " | L" + Opponent.lose;
	}
}
