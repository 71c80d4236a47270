/*
 * Shows a count on a TextMesh and its outline copies for one second, then clears them.
 */
using UnityEngine;

public class Counter : MonoBehaviour
{
	public TextMesh[] outline;
	
	private TextMesh text;
	private float delay;
	
	private void Start ()
	{
		text = GetComponent<TextMesh>();
	}
	
	private void Update ()
	{
		// Once the delay has run out, the text is cleared again on every frame.
		if (delay > 0f)
			delay -= Time.deltaTime;
		else
		{
			text.text = string.Empty;
			foreach (TextMesh outlineLetter in outline)
				outlineLetter.text = string.Empty;
		}
	}
	
	public void Adjust (int count)
	{
		// While a number is showing, or when the count is zero, new counts are ignored. At most
		// one value shows per second.
		if (delay > 0f || count == 0)
			return;
	
		text.text = count.ToString ();
		foreach (TextMesh outlineLetter in outline)
			outlineLetter.text = count.ToString ();
		
		delay = 1f;
	}
}
