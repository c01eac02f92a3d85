/*
 * While ParticleCollider's static flag is set, shrinks this object uniformly every frame and
 * destroys it once its x scale drops below 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fade : MonoBehaviour {
    public float reset;

    // Use this for initialization
    void Start () {
        reset = 200f;
    }

    // Update is called once per frame
    void Update () {
        ShowerWork();
    }

    IEnumerator WaithforSoap(float time)
    {
        yield return new WaitForSeconds(2f);
        Destroy(GameObject.FindWithTag("sope-sphere"));
        ParticleCollider._ParticleCollider = false;

    }

    public void ShowerWork()
    {
        if (ParticleCollider._ParticleCollider )
        {


            // At 15 units per second, a scale of 5 reaches 2 after about (5 − 2) / 15 = 0.2
            // seconds of contact.
            transform.localScale -= Vector3.one * Time.deltaTime * 15f;

            if (transform.localScale.x < 2f)
            {
                Destroy(gameObject);
            }
        

        }
    }
}
