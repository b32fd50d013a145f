using UnityEngine;

public class eventEnemyScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void callEvent(int n){

		// Needs an object named "texts" with a Flags component.
		GameObject.Find ("texts").GetComponent<Flags> ().events (n);
	}
}
