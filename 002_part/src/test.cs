using UnityEngine;

public class test : MonoBehaviour {
    
	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Loads build index 6; LoadTest returns to index 0.
    /// </summary>
    public void OpenTest() { Application.LoadLevel(6); }
    public void LoadTest() { Application.LoadLevel(0); }
}
