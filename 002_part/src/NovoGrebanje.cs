/*
 * Hides the Grebe object at start and hides it again whenever GrebeDestroy is called.
 */
using UnityEngine;

public class NovoGrebanje : MonoBehaviour
{
    public GameObject Grebe;
    // Use this for initialization
    void Start()
    {
        Grebe.SetActive(false);
    }
    public void GrebeDestroy()
    {
        Grebe.SetActive(false);
    }
}
