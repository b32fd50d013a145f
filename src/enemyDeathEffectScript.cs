/*
 * Destroys its object f seconds after it starts, so effects clean themselves up.
 */
using UnityEngine;

public class enemyDeathEffectScript : MonoBehaviour {

    public float f;

    void Start()
    {
        Destroy(this.gameObject, f);
    }

    void Update()
    {

    }
}
