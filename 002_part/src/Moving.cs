/*
 * When the object wakes, pushes its Rigidbody down with a unit force, then after one second pushes
 * it up with an equal force. A Rigidbody on the same object is required.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Moving : MonoBehaviour {
    GameObject _tmpObject;

    // Use this for initialization
    void Awake()
    {



        StartCoroutine(WaithAndMove(1f));


    }

    void Start()
    {

    }
        // Update is called once per frame
    void Update () {

        

    }

    IEnumerator WaithAndMove(float Time)
    {
        gameObject.GetComponent<Rigidbody>().AddForce(0, -1, 0);

        yield return new WaitForSeconds(Time);

        gameObject.GetComponent<Rigidbody>().AddForce(0, 1, 0);


    }

}
