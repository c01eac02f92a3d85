/*
 * Tracks in a shared static flag whether a trigger overlaps an object tagged "sope-sphere". fade
 * reads this flag every frame to decide whether to shrink its object.
 */
using UnityEngine;

public class ParticleCollider : MonoBehaviour {

    public static  bool _ParticleCollider;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "sope-sphere")
        {
            print("idiot0");
            _ParticleCollider = true;
        }
            
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "sope-sphere")
        {
            _ParticleCollider = false;
        }
            
    }
}
