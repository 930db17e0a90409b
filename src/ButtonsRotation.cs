/*
 * Spins the button about its z axis every frame, in a direction picked at random only once.
 */
using UnityEngine;

public class ButtonsRotation : MonoBehaviour {

	public GameObject button;
	public float angle;
	private int plusORmin = 0;

	void Update()
	{
		while(plusORmin == 0){
			// Yields -2 to 1; zero is redrawn, so this loop runs on the first frame only.
			plusORmin = Random.Range (-2, 2);
		}

			button.transform.Rotate(new Vector3(0.0f, 0.0f, plusORmin), angle * Time.deltaTime); 

	}
}
