/*
 * Every frame, logs a message and copies this renderer's material colour into Stroka with alpha
 * set to zero.
 */
using UnityEngine;

public class StrokaTekstura : MonoBehaviour
{
    public Material Stroka;


    void Start()
    {
    }

   
    void Update()
    {
        Debug.Log("imasstroka");

        Color Alpha = GetComponent<Renderer>().material.color;
        Alpha.a = 0;
        Stroka.color = Alpha;
    }
}
