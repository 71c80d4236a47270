/*
 * Runs a bout. Start plays the ring intro as a timed sequence of camera cuts and announcer lines,
 * then shows the fight UI. Update walks the two fighters toward each other until they are 1.2
 * apart, then sets fighting. The GameOver coroutine hides the UI, lines the fighters up, records
 * the win or loss and prize money, announces the winner and shows the result button. Other scripts
 * check the static flags; Button, for example, refuses punches while gameOver is true.
 */
using UnityEngine;
using System.Collections;

public class GameLogic : MonoBehaviour
{
	public static bool fighting;
	public static bool gameOver;
	public static string winner;
	public static string loser;
	
	public Transform[] camPosition;
	public Transform[] camTarget;
	public AudioClip gameOverSound;
	public AudioClip winSound;
	public AudioClip loseSound;
	public Intro text;
	
	private IEnumerator Start ()
	{
		// gameOver stays true through the intro, so punches are refused until the intro ends.
		fighting = false;
		gameOver = true;
		transform.Find ("UI").gameObject.SetActive (false);
		
		// The fighters face each other, so translating each forward walks them together.
		camTarget[1].LookAt (camTarget[2].position);
		camTarget[2].LookAt (camTarget[1].position);
		
		Camera.main.transform.position = camPosition[0].position;	
		Camera.main.transform.LookAt (camTarget[0].position + Vector3.up * 0.5f);
		
		text.Adjust ("Welcome to tonight's big event!");
		
		yield return new WaitForSeconds (3f);
		
		Camera.main.transform.position = camPosition[1].position;	
		Camera.main.transform.LookAt (camTarget[1].position + Vector3.up * 0.5f);
		text.Adjust ("In the blue corner is " + PlayerStats.characterName);
		
		yield return new WaitForSeconds (2f);
		
		Camera.main.transform.position = camPosition[2].position;	
		Camera.main.transform.LookAt (camTarget[2].position + Vector3.up * 0.5f);
		text.Adjust ("In the red corner is " + Opponent.characterName);
		
		yield return new WaitForSeconds (2f);
		
		Camera.main.transform.position = camPosition[0].position;
		Camera.main.transform.LookAt (camTarget[0].position + Vector3.up * 0.5f);
		text.Adjust ("Let's get ready to rumble!");
		
		yield return new WaitForSeconds (3f);
		
		Camera.main.transform.position = camPosition[3].position;
		// The fight camera looks at a point 1.5 units above the world origin.
		Camera.main.transform.LookAt (Vector3.up * 1.5f);
		
		camTarget[0].gameObject.SetActive (false);
		text.gameObject.SetActive (false);
		gameOver = false;
		transform.Find ("UI").gameObject.SetActive (true);
	}
	
	private void Update ()
	{
		if (gameOver)
			return;
		
		// Each fighter moves one unit per second along its own forward. Once the gap is 1.2 or
		// less, fighting becomes true and stays true until GameOver.
		if (Vector3.Distance (camTarget[1].position, camTarget[2].position) > 1.2f)
		{
			camTarget[1].Translate (Vector3.forward * Time.deltaTime);
			camTarget[2].Translate (Vector3.forward * Time.deltaTime);
			
			camTarget[1].SendMessage ("Walk");
			camTarget[2].SendMessage ("Walk");
		}
		else
			fighting = true;
	}
	
	private void OnApplicationPause ()
	{
		Functions.Save ();
	}
	
	private IEnumerator GameOver (bool playerWon)
	{
		gameOver = true;
		fighting = false;
		transform.Find ("UI").gameObject.SetActive (false);

		Functions.PlaySound (gameOverSound, 0f, 1f);
		
		yield return new WaitForSeconds (1f);
		
		camTarget[0].gameObject.SetActive (true);
		// For the result pose, the player stands 1.2 to the left of the announcer's point and the
		// opponent 1.2 to the right.
		camTarget[1].position = camTarget[0].position + Vector3.left * 1.2f;
		camTarget[2].position = camTarget[0].position - Vector3.left * 1.2f;
		camTarget[1].rotation = camTarget[0].rotation;
		camTarget[2].rotation = camTarget[0].rotation;
		
		Camera.main.transform.position = camPosition[0].position;	
		Camera.main.transform.LookAt (camTarget[0].position + Vector3.up * 0.5f);
		
		if (playerWon)
		{
			PlayerStats.win++;
			// Only a win pays prizeMoney; a loss pays nothing.
			PlayerStats.funds += PlayerStats.prizeMoney;
			winner = PlayerStats.characterName;
			loser = Opponent.characterName;
			camTarget[1].SendMessage ("Win");
			camTarget[2].SendMessage ("Lose");
			Functions.PlaySound (winSound, 0f, 1f);
		}
		else
		{
			PlayerStats.lose++;
			winner = Opponent.characterName;
			loser = PlayerStats.characterName;
			camTarget[1].SendMessage ("Lose");
			camTarget[2].SendMessage ("Win");
			Functions.PlaySound (loseSound, 0f, 1f);
		}
		
		text.gameObject.SetActive (true);
		text.Adjust ("The winner is " + winner);
		
		PlayerStats.Save ();
		yield return new WaitForSeconds (1f);
		// The result button appears one second after the winner is announced.
		transform.Find ("ButtonResult").gameObject.SetActive (true);
	}
}
