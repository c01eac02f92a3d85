/*
 * Shows or hides the mini-games panel and keeps that choice across sessions in the PlayerPrefs key
 * "OpenMini" (1 open, 0 closed), mirrored in the statics OpenMini and OpenMiniPanel. Opening, by a
 * click or by OpenMiniButton after its animation, hides the HUD and moves the character to
 * Managers.Room.PausePosition. Close reverses both and returns the character to the living-room
 * position. Start restores the saved state when the scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGames : MonoBehaviour
{

    public static bool OpenMiniPanel;

    public GameObject MiniGamesPanel;
    public GameObject Rooms;
    public GameObject HudCanvas;
    public static int OpenMini;

    public AudioSource Macka;
    public Animator MiniGame;
    public GameObject SleepPotion;

    // Use this for initialization
    void Start() {
        SleepPotion.SetActive(false);
        // The current static value is the default, so with no saved key the panel state from
        // earlier in the session is kept.
        OpenMini = PlayerPrefs.GetInt("OpenMini", OpenMini);
        // Values other than 0 or 1 match neither branch and leave the scene's setup as it is.
        if (OpenMini == 0)
        {
           OpenMiniPanel = false;
            MiniGamesPanel.SetActive(false);
            Macka.volume = 1;
        }
        else if (OpenMini == 1)
        {
            
            OpenMiniPanel = true;
            MiniGamesPanel.SetActive(true);
            Managers.Room.Character.transform.position = Managers.Room.PausePosition;
            Macka.volume = 0;
        }

    }

    // Update is called once per frame
    void Update() {

    }
    public void OnMouseDown()
    {

        // Opening is refused while arrangement mode, the guitar or the pause menu is active.
        if (!Managers.Arrangement.isActiveArrangment && PlayGuitar.isOpen == false && !Managers.Room.OpenPause)
        {
            
            OpenMini = 1;
            OpenMiniPanel = true;
            

            PlayerPrefs.SetInt("OpenMini", OpenMini);
            PlayerPrefs.Save();
            MiniGamesPanel.SetActive(true);
            Managers.Room.Character.transform.position = Managers.Room.PausePosition;
            HudCanvas.SetActive(false);

        }


    }
    public void OpenMiniButton() { StartCoroutine(WaithMini(1f)); }

    IEnumerator WaithMini(float Time)
    {
        if (!Managers.Arrangement.isActiveArrangment && PlayGuitar.isOpen == false && !Managers.Room.OpenPause)
        {
            MiniGame.Play("MiniGame");
        }
        yield return new WaitForSeconds(Time);
        // The same checks run again after the wait, because one of those modes may have opened
        // during it.
        if (!Managers.Arrangement.isActiveArrangment && PlayGuitar.isOpen == false && !Managers.Room.OpenPause)
        {
            OpenMini = 1;
            OpenMiniPanel = true;
            

            PlayerPrefs.SetInt("OpenMini", OpenMini);
            PlayerPrefs.Save();
            MiniGamesPanel.SetActive(true);
            Managers.Room.Character.transform.position = Managers.Room.PausePosition;
            HudCanvas.SetActive(false);
        }
    }

    public void Close()
    {
        OpenMini = 0;
        OpenMiniPanel = false;
        PlayerPrefs.SetInt("OpenMini", OpenMini);
        PlayerPrefs.Save();
        MiniGamesPanel.SetActive(false);
        Managers.Room.Character.transform.position = Managers.Room.CharacterLivingRoomPostion;

        HudCanvas.SetActive(true);
    }

    IEnumerator DestroySleep(float Time)
    {
        SleepPotion.SetActive(true);
        yield return new WaitForSeconds(Time);
        SleepPotion.SetActive(false);

    }

}
