using UnityEngine;
using UnityEngine.UI;

public class fadeOutColor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha drops 0.01 per frame, about 100 frames to fade, and RGB is forced to black.
		GetComponent<Image> ().color = new Color (0f, 0f, 0f, GetComponent<Image> ().color.a - 0.01f);
	}
}
