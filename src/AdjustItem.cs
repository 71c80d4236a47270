/*
 * Arrow buttons that step a hair or skin choice through four options. Each valid step stores the
 * choice in PlayerStats, updates the preview through Customize, moves the Indicator marker and
 * saves.
 */
using UnityEngine;

public class AdjustItem : MonoBehaviour
{
	public AudioClip clickSound;
	public AudioClip noSound;
	public Customize customize;
	
	private Transform indicator;
	private float scale, startScale;
	private string myStat;
	private Indicator indicatorScript;
	
	private void Start ()
	{
		startScale = transform.localScale.x;
		scale = startScale;
		
		// The stat name is the parent's name with its first two characters dropped, so a parent
		// named "01Hair" gives "Hair". A parent name shorter than two characters throws.
		myStat = transform.parent.name.Substring (2, transform.parent.name.Length - 2);
		
		indicator = transform.parent.Find ("Indicator");
		indicatorScript = indicator.GetComponent<Indicator>();
	}
	
	private void LateUpdate ()
	{
		scale = Mathf.Lerp (scale, startScale, Time.deltaTime * 3f);
		transform.localScale = Vector3.one * scale;
	}
	
	private void OnMouseDown ()
	{
		// Grow the button to 120% size; LateUpdate then eases it back to its start scale.
		scale = startScale * 1.2f;
		
		switch (name)
		{
		case "<":
			// choice stays within 0..3. At either end the no-sound plays and nothing is stored or
			// saved.
			if (indicatorScript.choice > 0)
				indicatorScript.choice--;
			else
			{
				Functions.PlaySound (noSound, 0.1f, 1f);
				return;
			}
			break;
		case ">":
			if (indicatorScript.choice < 3)
				indicatorScript.choice++;
			else
			{
				Functions.PlaySound (noSound, 0.1f, 1f);
				return;
			}
			break;
		}
		
		switch (myStat)
		{
		case "Hair":
			PlayerStats.hair = indicatorScript.choice;
			break;
		case "Skin":
			PlayerStats.skin = indicatorScript.choice;
			break;
		}
		
		customize.Adjust ();
		
		// Marker slots are siblings named "01" to "04", so choice 2 moves the marker to "03". It
		// is then offset by 0.001 along -z.
		indicator.position = transform.parent.Find ("0" + (indicatorScript.choice + 1)).position - Vector3.forward * 0.001f;
		
		PlayerStats.Save ();
		
		Functions.PlaySound (clickSound, 0.1f, 1f);
	}
}
