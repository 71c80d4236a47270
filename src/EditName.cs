/*
 * Edits the fighter's name. A tap clears the name and starts editing. Each frame then reads the
 * touch keyboard, or typed keys where no touch keyboard exists.
 */
using UnityEngine;

public class EditName : MonoBehaviour
{
	public TextMesh characterName;
	public AudioClip sound;
	
	private TouchScreenKeyboard keyboard;
	private bool editingName;
	private string nameEntered = "PLAYER1";
	
	private void Start ()
	{
		// Opening this scene resets funds to 300.
		PlayerStats.funds = 300;
	}
	
	private void Update ()
	{
		if (editingName)
		{
			if (TouchScreenKeyboard.isSupported)
			{
				if (keyboard.text.Length < 7)
					characterName.text = keyboard.text;
				
				if (keyboard.done)
				{
					editingName = false;
					PlayerStats.characterName = characterName.text;
					PlayerStats.Save ();
					Functions.PlaySound (sound, 0.1f, 1f);
				}
			}
			else
			{
				string character = Input.inputString;
				
				// inputString is empty on frames with no typed characters, so nothing changes on
				// those frames.
				if (character != string.Empty)
				{
					if (Input.GetKeyDown (KeyCode.Backspace))
					{
						if (nameEntered.Length > 0)
						{
							// Backspace removes the last character. On an empty name it does
							// nothing.
							nameEntered = nameEntered.Substring (0, nameEntered.Length - 1);
							characterName.text = nameEntered;
							PlayerStats.characterName = nameEntered;
							PlayerStats.Save ();
						}
						return;
					}
					if (Input.GetKeyDown (KeyCode.Return))
					{
						editingName = false;
						Functions.PlaySound (sound, 0.1f, 1f);
						return;
					}
					
					// Keys typed past seven characters are dropped, but the name is still saved.
					if (nameEntered.Length < 7)
						nameEntered += character;
					
					characterName.text = nameEntered;
					PlayerStats.characterName = nameEntered;
					PlayerStats.Save ();
				}
			}
		}
	}
	
	private void OnMouseDown ()
	{
		if (TouchScreenKeyboard.isSupported)
			keyboard = TouchScreenKeyboard.Open (string.Empty, TouchScreenKeyboardType.Default, false, false, false, true);
		
		editingName = true;
		characterName.text = string.Empty;
		nameEntered = string.Empty;
		
	}
}
