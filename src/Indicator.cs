/*
 * Holds the selected option index, 0 to 3, which AdjustItem steps and reads.
 */
using UnityEngine;

public class Indicator : MonoBehaviour
{
	[HideInInspector]
	public int choice;
}
