using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Xylophone : MonoBehaviour
{
    public GameObject PlayerUI;
    public GameObject KsilofonObject;
    public GameObject KsilBack;
    public static bool IsOpenXyl;

    // Use this for initialization
    void Start()
    {
        IsOpenXyl = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Escape only closes the xylophone while it is open; Exit waits 0.3 seconds before
        // restoring the room UI.
        if (Input.GetKey(KeyCode.Escape) && IsOpenXyl == true)
        {
            StartCoroutine(Exit(0f));
        }
    }

    public void GoXyl()
    {
        StartCoroutine(Xyli(0.1f));
    }

    IEnumerator Xyli(float Vreme)
    {
        // The flag is set before the 0.5 second wait, so Escape during the wait already schedules
        // a Quit; once that Quit has cleared the flag, nothing is shown.
        IsOpenXyl = true;
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(0.3f);
        if (!IsOpenXyl) yield break;
        KsilBack.SetActive(true);
        KsilofonObject.SetActive(true);
        PlayerUI.SetActive(false);
        Managers.Room.Volume.SetActive(false);
        Managers.Room.ArrangeIcon.SetActive(false);
        Managers.Room.MicObject.SetActive(false);
    }

    /// <summary>
    /// Reverses everything Xyli hid and clears the open flag.
    /// </summary>
    public void Quit()
    {
        IsOpenXyl = false;
        KsilofonObject.SetActive(false);
        KsilBack.SetActive(false);
        Managers.Room.Volume.SetActive(true);
        Managers.Room.ArrangeIcon.SetActive(true);
        Managers.Room.MicObject.SetActive(true);
        PlayerUI.SetActive(true);
    }

    IEnumerator Exit(float time)
    {
        yield return new WaitForSeconds(0.3f);
        Quit();
    }
}
