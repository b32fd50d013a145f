using UnityEngine;

public class eventDisappearScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Lives only while an event runs.
		if (!Flags.on_event) {
			Destroy(gameObject);
		}
	}
}
