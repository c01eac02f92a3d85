/*
 * Destroys any trigger-entering object tagged "sope-sphere" and clears Soap._isSoap.
 */
using UnityEngine;

public class BubbleDestroyer : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "sope-sphere"){
			Destroy (other.gameObject);
			Soap._isSoap = false;
		}
	}
}
