/*
 * Starts a mini-game scene after saving progress: each of the five public methods runs a coroutine
 * that sets the "firstLaunch" key if it is absent, saves the last room through Managers.Room,
 * flushes PlayerPrefs, waits 0.4 seconds and then loads one fixed build index. The class keeps no
 * fields, so calls share only PlayerPrefs and the room manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameMiniMAnager : MonoBehaviour
{
    /// <summary>
    /// Button to build index: OpenCircle loads 2, OpenJump 3, CatFly 4, OpenSatici 5 and OpenStrela
    /// 6.
    /// </summary>
    public void OpenCircle() { StartCoroutine(Waith1(0.3f)); }

    // Update is called once per frame
    void Update() {
    }
    public void OpenJump() { StartCoroutine(Waith2(0.3f)); }
    public void CatFly() { StartCoroutine(Waith3(0.3f)); }
    public void OpenSatici() { StartCoroutine(Waith4(0.3f)); }
    public void OpenStrela() { StartCoroutine(Waith5(0.3f)); }

    IEnumerator Waith1(float time)
    {


        // The flag is written only when it is missing, so an existing value stays untouched.
        if (!PlayerPrefs.HasKey("firstLaunch"))
        {
            PlayerPrefs.SetInt("firstLaunch", 1);
        }

        Managers.Room.SaveLastRoom();
        // Saving before the wait writes both the room and the flag to disk before the scene is
        // replaced.
        PlayerPrefs.Save();
        yield return new WaitForSeconds(0.4f);
        Application.LoadLevel(2);



    }

    IEnumerator Waith2(float time)
    {
        if (!PlayerPrefs.HasKey("firstLaunch"))
        {
            PlayerPrefs.SetInt("firstLaunch", 1);
        }

        Managers.Room.SaveLastRoom();
        PlayerPrefs.Save();
        yield return new WaitForSeconds(0.4f);
        Application.LoadLevel(3);

    }
    IEnumerator Waith3(float time)
    {
        if (!PlayerPrefs.HasKey("firstLaunch"))
        {
            PlayerPrefs.SetInt("firstLaunch", 1);
        }

        Managers.Room.SaveLastRoom();
        PlayerPrefs.Save();
        yield return new WaitForSeconds(0.4f);
        Application.LoadLevel(4);

    }
    IEnumerator Waith4(float time)
    {
        if (!PlayerPrefs.HasKey("firstLaunch"))
        {
            PlayerPrefs.SetInt("firstLaunch", 1);
        }

        Managers.Room.SaveLastRoom();
        PlayerPrefs.Save();
        yield return new WaitForSeconds(0.4f);
        Application.LoadLevel(5);

    }
    IEnumerator Waith5(float time)
    {
        if (!PlayerPrefs.HasKey("firstLaunch"))
        {
            PlayerPrefs.SetInt("firstLaunch", 1);
        }

        Managers.Room.SaveLastRoom();
        PlayerPrefs.Save();
        yield return new WaitForSeconds(0.4f);
        Application.LoadLevel(6);
    }

}
