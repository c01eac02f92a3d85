using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class destroyz : MonoBehaviour {

	// Use this for initialization
    void Start() {
        // The object removes itself 1.5 seconds after it starts.
        StartCoroutine(Destroys(1.5f));
    }

	// Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Parameter named Time shadows UnityEngine.Time inside this coroutine.
    /// </summary>
    IEnumerator Destroys(float Time)
    {
        yield return new WaitForSeconds(Time);
        Destroy(gameObject);
    }
}
