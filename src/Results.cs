/*
 * Writes a newspaper-style result headline naming GameLogic's winner and loser in capitals,
 * followed by fixed closing lines.
 */
using UnityEngine; using System.Collections;
public class Results : MonoBehaviour {
	
	void Start () {
		TextMesh txt = GetComponent<TextMesh>();
		txt.text = "THE TIMES";
		txt.text += "\n\n" + GameLogic.winner.ToUpper();
		txt.text += "\nputs down";
		txt.text += "\n" + GameLogic.loser.ToUpper();
		txt.text += "\n\nHearts were broken and";
		txt.text += "\nheroes made in a brilliant";
		txt.text += "\nnight for boxing that";
		txt.text += "\nthrilled millions of fans. ";
	}
}
