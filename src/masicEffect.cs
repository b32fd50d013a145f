using UnityEngine;

public class masicEffect : MonoBehaviour {

	private int lifeTime = 30;
	private float spd = 0.05f;

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3 (0f, 0f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		// The z scale is built from y, not z; all three grow 0.05 per frame.
		transform.localScale = new Vector3 (transform.localScale.x + spd, transform.localScale.y + spd, transform.localScale.y + spd);
		
		lifeTime --;
		
		// After 30 frames the scale reaches 1.5 and the object is removed.
		if (lifeTime <= 0) {
			Destroy(gameObject);
		}


	}
}
