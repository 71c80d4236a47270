/*
 * Plus and minus buttons that move one point at a time between a shared "available" pool bar and
 * this stat's bar. The total of pool and stats stays constant, because each step takes a point
 * from one bar and gives it to the other. The new bar value is then copied into PlayerStats and
 * saved.
 */
using UnityEngine;

public class AdjustStat : MonoBehaviour
{
	public AudioClip clickSound;
	public AudioClip noSound;
	
	private float scale, startScale;
	private string myStat;
	private StatBar available;
	private StatBar myBar;
	
	private void Start ()
	{
		startScale = transform.localScale.x;
		scale = startScale;
		
		// The pool bar is found by a fixed scene path, so every stat row works against the same
		// StatBar.
		available = GameObject.Find ("00Available").transform.Find ("BarStat/StatBar").GetComponent<StatBar>();
		myBar = transform.parent.Find ("BarStat/StatBar").GetComponent<StatBar>();
		myStat = transform.parent.name.Substring (2, transform.parent.name.Length - 2);
	}
	
	private void LateUpdate ()
	{
		scale = Mathf.Lerp (scale, startScale, Time.deltaTime * 3f);
		transform.localScale = Vector3.one * scale;
	}
	
	private void OnMouseDown ()
	{
		scale = startScale * 1.2f;
		
		switch (name)
		{
		case "+":
			// "+" needs a point left in the pool and room below myBar.maxValue. Otherwise the
			// no-sound plays and nothing changes or saves.
			if (available.value > 0)
			{
				if (myBar.value < myBar.maxValue)
				{
					available.value--;
					myBar.value++;
				}
				else
				{
					Functions.PlaySound (noSound, 0.1f, 1f);
					return;
				}
			}
			else
			{
				Functions.PlaySound (noSound, 0.1f, 1f);
				return;
			}
			break;
		case "-":
			// "-" needs myBar above its minValue and room in the pool below the pool's maxValue.
			if (myBar.value > myBar.minValue)
			{
				if (available.value < available.maxValue)
				{
					myBar.value--;
					available.value++;
				}
				else
				{
					Functions.PlaySound (noSound, 0.1f, 1f);
					return;
				}
			}
			else
			{
				Functions.PlaySound (noSound, 0.1f, 1f);
				return;
			}
			break;
		}
		
		// Only these five stat names are written to PlayerStats; any other name still saves.
		switch (myStat)
		{
		case "Cardio":
			PlayerStats.cardio = myBar.value;
			break;
		case "Energy":
			PlayerStats.energy = myBar.value;
			break;
		case "Skill":
			PlayerStats.skill = myBar.value;
			break;
		case "Speed":
			PlayerStats.speed = myBar.value;
			break;
		case "Strength":
			PlayerStats.strength = myBar.value;
			break;
		}
		
		PlayerStats.Save ();
		
		Functions.PlaySound (clickSound, 0.1f, 1f);
	}
}
