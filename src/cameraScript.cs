using UnityEngine;

/// <summary>
/// Keeps the camera aimed at the player every frame.
/// </summary>
public class cameraScript : MonoBehaviour {

    public GameObject player;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(player.transform.position);
    }
}
