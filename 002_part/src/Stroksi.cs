/*
 * Keeps a static 0–100 level saved under "StrokaLevel1" and driven by the shower. Each frame it
 * tries to start both coroutines, and the running flags stop duplicates. It also writes the level
 * to PlayerPrefs every frame. Without the shower, the level drops by 1 every DecSpeed seconds:
 * with DecSpeed 5, a full 100 reaches 0 after about 500 s. While _ShowerAttach is true, the level
 * jumps to 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stroksi : MonoBehaviour
{
    public int DecSpeed;

    public static int StrokaLevel;
    public int StrokaLevelPreuzimanje;

    public bool decValueRunning, incValueRunning;

    private void Awake()
    {
        // The fallback is the current static value, which is 0 on a fresh run.
        StrokaLevel = PlayerPrefs.GetInt("StrokaLevel1", StrokaLevel);
    }

    void Update()
    {
        INcDec();
        StrokaLevelFunc();
    }

    IEnumerator DecValue()
    {
        decValueRunning = true;
        // The loop exits as soon as the shower attaches, and Update then starts IncValue.
        while (StrokaLevel > 0 && ShowerController._ShowerAttach == false)
        {
            StrokaLevel--;
            yield return new WaitForSeconds(DecSpeed);
        }
        decValueRunning = false;
    }


    IEnumerator IncValue()
    {
        incValueRunning = true;
        while (StrokaLevel < 100 && ShowerController._ShowerAttach == true)
        {
            // Sets the level directly to 100. After the wait, the check sees 100 and the loop
            // ends.
            StrokaLevel = 100;
            yield return new WaitForSeconds(DecSpeed);
        }
        incValueRunning = false;
    }

    public void IncStrokaValue()
    {
        if (incValueRunning == false)
        {
            StartCoroutine(IncValue());
        }
    }

    public void DecWCValue()
    {
        if (decValueRunning == false)
        {
            StartCoroutine(DecValue());
        }
    }

    void INcDec()
    {
        DecWCValue();
        IncStrokaValue();
    }

    void StrokaLevelFunc()
    {
        PlayerPrefs.SetInt("StrokaLevel1", StrokaLevel);
    }
}
