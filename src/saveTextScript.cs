using UnityEngine;

public class saveTextScript : MonoBehaviour {

	public static bool playing;

	private int t = 0;

	// Use this for initialization
	void Start () {
		t = 0;
		playing = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (playing) {
			// The counter only advances while playing is set.
			t++;
		}

	}
}
