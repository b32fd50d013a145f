/*
 * Stores the event script assets that Flags fetches by index through getText.
 */
using UnityEngine;

public class Texts : MonoBehaviour {

    public TextAsset[] text;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public TextAsset getText(int n) {
        return text[n];
    }
}
