using UnityEngine;

/// <summary>
/// Holds two object references that Start leaves untouched.
/// </summary>
public class Vrti : MonoBehaviour
{

    public GameObject Vrteska;
    public GameObject Vrteska1;
    // Use this for initialization
    void Start()
    {
    }
}
