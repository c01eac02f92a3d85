/*
 * Controls the living-room scene state, the pause/quit panel and persistence of the last room.
 * Startup and OnEnable both schedule LoadLastRoom 0.5 s later. Losing focus or being disabled runs
 * the same sequence: cancel invokes, destroy objects tagged "ZZZ", save the room index, set
 * "firstLaunch" to 1 and flush PlayerPrefs. Update polls Escape every frame to open the pause
 * panel, or to close the shop or settings through delayed messages to the "GameManagers" object.
 * Static flags on other classes (PlayGuitar, Xylophone, MiniGames, Ui) gate what each Escape press
 * does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomManager : MonoBehaviour, IGameManager
{
    public ManagerStatus status { get; private set; }
    public adsUnity ads { get; private set; }

    public GameObject SettingsPanel;
    public bool OpenPause;

    public Xylophone Xili { get; private set; }
    public InstantiateItems Ins { get; private set; }

    public GameObject SleepPotion;

    /// <summary>
    /// Only one member, LivingRoom with value 0. It is saved as an int under "lastLoadedRoom".
    /// </summary>
    private enum Rooms
    {
        LivingRoom
    };

    public GameObject SoapClones;
    public GameObject QuitPanel;
    public GameObject Gift;
    public Animator Baner;
    public GameObject Character;

    public GameObject MicObject;
    public GameObject Volume;
    public GameObject CoinsIcon;

    public Vector3 PausePosition;

    public Vector3 CharacterLivingRoomPostion, CharacterLivingRoomRotation;

    public Vector3 BathRotation;

    public Vector3 SminkanjeRotation;

    public GameObject livingRoom;

    public GameObject livingRoomArrangementCanvas;

    public GameObject HUD;

    public AudioSource GlobalAudioSource;

    public GameObject currentArrangementCanvas;

    public bool isInBedRoom { get; private set; }

    private Rooms lastLoadedRoom;

    private Animator _anim;

    public GameObject ArrangeIcon;

    public bool InBedRoom;

    private int _canQuit;

    public GameObject HudCanvas;

    public void Startup()
    {
        // The room is loaded 0.5 s later, but currentArrangementCanvas and status are set right
        // away.
        StartCoroutine(LoadLastRoom1(0.5f));

        QuitPanel.SetActive(false);

        currentArrangementCanvas = livingRoomArrangementCanvas;
        status = ManagerStatus.Started;
    }

    public void Update()
    {
        ButtonFunctions();
    }

    void OnEnable()
    {
        adsUnity.ShowBanner();
        StartCoroutine(LoadLastRoom1(0.5f));
        // The gift object is shown only while adsUnity.IMA_rewardVideo is true.
        if (!adsUnity.IMA_rewardVideo) { Gift.SetActive(false); }
        else { Gift.SetActive(true); }
    }

    public void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            // StartCoroutine returns at once, so the short Waith delay does not hold back the
            // LoadLastRoom call that follows.
            StartCoroutine(Waith(0.0001f));
            LoadLastRoom();

            if (Managers.Arrangement.isActiveArrangment) { ArrangeIcon.SetActive(false); }
        }

        if (!focus)
        {
            // This branch mirrors OnDisable. Setting "firstLaunch" here makes later LoadLastRoom
            // calls take the saved-room branch.
            if (Managers.Arrangement.isActiveArrangment) { ArrangeIcon.SetActive(false); }

            Cancel();
            DestroyZEf();
            SaveLastRoom();
            PlayerPrefs.SetInt("firstLaunch", 1);
            PlayerPrefs.Save();
        }
    }

    void OnDisable()
    {
        Cancel();
        DestroyZEf();
        SaveLastRoom();
        PlayerPrefs.SetInt("firstLaunch", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Without a "firstLaunch" key, the character is placed at the configured living-room position
    /// and rotation, and index 0 is saved. The key itself is written only on focus loss or disable.
    /// With the key present, the saved int is cast to Rooms; any value, even one outside the enum,
    /// falls to the default case and enters the living room.
    /// </summary>
    public void LoadLastRoom()
    {
        if (!PlayerPrefs.HasKey("firstLaunch"))
        {
            Character.SetActive(true);

            Character.transform.position = CharacterLivingRoomPostion;
            Character.transform.rotation = Quaternion.Euler(CharacterLivingRoomRotation);

            livingRoom.SetActive(true);

            currentArrangementCanvas = livingRoomArrangementCanvas;
            lastLoadedRoom = Rooms.LivingRoom;

            SaveLastRoom();
        }
        else
        {
            lastLoadedRoom = (Rooms)PlayerPrefs.GetInt("lastLoadedRoom");


            switch (lastLoadedRoom)
            {
                case Rooms.LivingRoom:
                default:
                    goToLivingRoom();
                    break;
            }
        }
    }



    public void SaveLastRoom()
    {
        PlayerPrefs.SetInt("lastLoadedRoom", (int)lastLoadedRoom);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Clearing effects, cancelling invokes and hiding SleepPotion always happen. Audio, HUD and
    /// the room state change only when the guitar, pause, arrangement mode and xylophone are all
    /// closed.
    /// </summary>
    public void goToLivingRoom()
    {
        DestroyZEf();
        Cancel();

        SleepPotion.SetActive(false);

        if (PlayGuitar.isOpen == false && OpenPause == false && !Managers.Arrangement.isActiveArrangment && !Xylophone.IsOpenXyl)
        {
            GlobalAudioSource.Play();
            ArrangeIcon.SetActive(true);
            HUD.SetActive(true);

            livingRoom.SetActive(true);

            currentArrangementCanvas = livingRoomArrangementCanvas;
            lastLoadedRoom = Rooms.LivingRoom;
            isInBedRoom = false;
            SaveLastRoom();
        }
    }




    public IEnumerator Waith(float time)
    {
        yield return new WaitForSeconds(time);
    }


    public void DestroyZEf()
    {
        // When nothing carries the tag, FindGameObjectsWithTag returns an empty array, so the loop
        // simply does nothing.
        GameObject[] zzzEffects = GameObject.FindGameObjectsWithTag("ZZZ");

        if (zzzEffects != null)
        {
            foreach (var item in zzzEffects)
            {
                Destroy(item);
            }
        }
    }

    public void Cancel()
    {
        // With no arguments, CancelInvoke stops every pending Invoke on this component.
        CancelInvoke();
    }


    /// <summary>
    /// GetKey is true on every frame Escape is held, so each block can run again each frame while
    /// the key stays down. Pause needs no mini-game panel, shop panel, xylophone or settings panel
    /// to be open. The other two blocks start delayed closers by name.
    /// </summary>
    public void ButtonFunctions()
    {
        if (Input.GetKey(KeyCode.Escape) && MiniGames.OpenMiniPanel == false && Ui.OpenPanel == false && Xylophone.IsOpenXyl == false && SettingsPanel.activeInHierarchy == false)
        {
            OpenPause = true;
            ArrangeIcon.SetActive(false);
            MicObject.SetActive(false);
            Volume.SetActive(false);
            CoinsIcon.SetActive(false);

            Character.transform.position = PausePosition;
            PlayerPrefs.Save();
            QuitPanel.SetActive(true);
            // Plays the animator state named by this string on the arrangement manager's animator.
            Managers.Arrangement.Anim.Play("mrsupizdumaterinu");
            Managers.Arrangement.Icons1.SetActive(false);
            Managers.Arrangement.Icons2.SetActive(false);
            Managers.Arrangement.Icons3.SetActive(false);
            Managers.Arrangement.Icons4.SetActive(false);
            Managers.Arrangement.Icons5.SetActive(false);

        }



        if (Input.GetKey(KeyCode.Escape) && Ui.OpenPanel == true)
        {
            StartCoroutine("CloseUI");
        }

        if (Input.GetKey(KeyCode.Escape) && SettingsPanel.activeInHierarchy == true)
        {
            StartCoroutine("CloseSettings");
        }
    }

    public void QuitSettings()
    {
        SettingsPanel.SetActive(false);
    }

    IEnumerator CloseSettings()
    {
        // SendMessage calls QuitSettings on every component of "GameManagers" that has it, after a
        // 0.2 s delay.
        yield return new WaitForSeconds(0.2f);
        GameObject.Find("GameManagers").SendMessage("QuitSettings");
    }

    IEnumerator CloseUI()
    {
        yield return new WaitForSeconds(0.2f);
        // Ui defines both TurnOff and CloseMain. Together they restore the icons and banner and
        // close the shop.
        GameObject.Find("GameManagers").SendMessage("TurnOff");
        GameObject.Find("GameManagers").SendMessage("CloseMain");
    }

    public void Quit()
    {
        PlayerPrefs.Save();

        Application.Quit();
    }

    /// <summary>
    /// Leaves pause: switches arrangement mode off and re-enters the living room if it is active,
    /// so the HUD and audio return. It then restores the mic, volume and coin icons and hides the
    /// quit panel.
    /// </summary>
    public void NoQuit()
    {
        OpenPause = false;

        Managers.Arrangement.ArrangementMode(false);

        if (livingRoom.activeInHierarchy)
        {
            goToLivingRoom();
        }

        MicObject.SetActive(true);
        Volume.SetActive(true);
        CoinsIcon.SetActive(true);


        PlayerPrefs.Save();
        QuitPanel.SetActive(false);
    }




    /// <summary>
    /// Clears MiniGames.OpenMiniPanel only after the delay, so Escape stays blocked for pause until
    /// then.
    /// </summary>
    IEnumerator WaithFalse(float time)
    {
        yield return new WaitForSeconds(time);
        MiniGames.OpenMiniPanel = false;
    }

    /// <summary>
    /// Clears Ui.OpenPanel after the delay. Ui.Update then hides the shop and shows Rooms on the
    /// next frame.
    /// </summary>
    IEnumerator WaithNovcici(float time)
    {
        yield return new WaitForSeconds(time);
        Ui.OpenPanel = false;
    }

    IEnumerator LoadLastRoom1(float time)
    {
        yield return new WaitForSeconds(time);
        LoadLastRoom();
    }
}
