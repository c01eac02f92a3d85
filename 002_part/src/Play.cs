/*
 * Holds an animator reference and a counter that Start resets to zero.
 */
using UnityEngine;

public class Play : MonoBehaviour
{
    Animator _anim;

    float _cnt;


    public void Start()
    {
        _cnt = 0;

    }
}
