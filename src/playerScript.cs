/*
 * Turns the object each frame to face the camera's horizontal position, and adds a half turn when
 * lr is 0.
 */
using UnityEngine;

public class playerScript : MonoBehaviour {

	private int lr;

	private GameObject cam;

	// Use this for initialization
	void Start () {
		lr = 0;
		cam = GameObject.Find ("Player").transform.FindChild ("Main Camera").gameObject;
	}
	
	// Update is called once per frame
	public void Update () {
		Vector3 target = new Vector3 (cam.transform.position.x, transform.position.y, cam.transform.position.z);
		transform.LookAt (target);
		

		// setLR(0) from enemyScript gives the flipped facing.
		if(lr == 0){
			transform.Rotate (0, 180, 0);
		}
		
	}

	public void setLR(int n){
		lr = n;
	}
}
