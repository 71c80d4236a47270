/*
 * Writes one message to a TextMesh and to all its outline copies so they stay matched.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{
	public TextMesh[] outline;

	private TextMesh text;
	
	private void Awake ()
	{
		// Done in Awake so text is set before GameLogic's Start calls Adjust.
		text = GetComponent<TextMesh>();
	}
	
	public void Adjust (string message)
	{
		text.text = message;
		foreach (TextMesh outlineLetter in outline)
			outlineLetter.text = message;
	}
}
