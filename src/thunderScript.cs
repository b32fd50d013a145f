/*
 * Flashes the thunder object each cycle: hidden for two-thirds of interval frames, shown until
 * interval passes, then reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class thunderScript : MonoBehaviour {
	public GameObject thunder;

	int t;
	int interval;

	void Start () {
		thunder.SetActive (false);
		t = 0;
		interval = 90;


	}

	void Update () {
		t++;
		if (t > interval) {
			thunder.SetActive(false);
			t = 0;
		} else if (t > interval / 3 * 2) {
			thunder.SetActive (true);
		}


	}

	public void setInteval(int inter){
		interval = inter;
	}

}
