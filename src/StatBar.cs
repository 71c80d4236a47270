/*
 * Stretches a bar along x by value over maxValue, so 30 of 100 gives 0.3.
 */
using UnityEngine; using System.Collections;
public class StatBar : MonoBehaviour {
	public int value, minValue, maxValue;
	
	void Start () {
		value = Mathf.Clamp(value, minValue, maxValue);
	}
	
	void Update () {
		transform.localScale = new Vector3((float) value / maxValue, 1, 1);
	}
}
