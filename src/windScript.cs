using UnityEngine;

public class windScript : MonoBehaviour {
	private int t;
	private float moveY;
	public GameObject[] winds = new GameObject[3];
	// Use this for initialization
	void Start () {
		moveY = 0;
	}
	
	// Update is called once per frame
	void Update () {
		t++;
		// A new vertical drift is picked every 121 frames.
		if (t>120){
			t=0;
			moveY = Random.Range(-0.01f,0.01f);
		}
		transform.Translate(0,moveY,0);
		transform.Rotate(0,10,0);
		// The height bounds push the object back inside 0.2 to 1.5 on the next frame.
		if (transform.position.y<0.2f){
			moveY = 0.01f;
		}else if (transform.position.y>1.5f){
			moveY = -0.01f;
		}
	}
}
