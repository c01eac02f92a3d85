/*
 * Drives the shop UI from flags that Update applies every frame. The static OpenPanel switches
 * between ShopPanelMain and Rooms, but only while the guitar is closed. freecoinsbool shows
 * BuyCoinsPanel and buycoinspanelbool shows OpenFreeCoinsPanel. Button handlers only set these
 * flags, so the panels change on the next Update. TurnOn and TurnOff hide or show the five icon
 * groups together with the ad banner. RoomManager sends TurnOff and CloseMain by message when
 * Escape closes the shop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Ui : MonoBehaviour
{
    public AudioMixer mixer;

    public GameObject ShopPanelMain, FreeCoinsPanel, BuyCoinsPanel;

    public GameObject Icons, Icons1, Icons2, Icons3, Icons4;

    public GameObject OpenFreeCoinsPanel;

    public GameObject OpenBuyCoinsPanel;

    public GameObject Rooms;


    /// <summary>
    /// Static, so RoomManager can read it to decide whether Escape closes the shop or opens pause.
    /// </summary>
    public static bool OpenPanel;
    public bool freecoinsbool, buycoinspanelbool;

    void Start()
    {
        OpenPanel = false;

        freecoinsbool = false;
        buycoinspanelbool = false;
    }

    // Update is called once per frame
    void Update()
    {
        funcOpenPanel();
        OpenFreePanelFunc();
        OpenCoinsPanelFunc();
    }

    void funcOpenPanel()
    {
        // While PlayGuitar.isOpen is true, the panel states are left frozen whatever OpenPanel
        // says.
        if (PlayGuitar.isOpen == false)
        {
            if (OpenPanel == true)
            {
                ShopPanelMain.SetActive(true);
                Rooms.SetActive(false);
            }

            else if (OpenPanel == false)
            {
                ShopPanelMain.SetActive(false);
                Rooms.SetActive(true);
            }
        }
    }

    void DeacRooms()
    {
    }

    void OpenFreePanelFunc()
    {
        if (freecoinsbool == true)
        {
            BuyCoinsPanel.SetActive(true);
        }
        else if (freecoinsbool == false)
        {
            BuyCoinsPanel.SetActive(false);
        }
    }

    void OpenCoinsPanelFunc()
    {
        if (buycoinspanelbool == true)
        {
            OpenFreeCoinsPanel.SetActive(true);
        }
        else if (buycoinspanelbool == false)
        {
            OpenFreeCoinsPanel.SetActive(false);
        }
    }

    public void OpenShop()
    {
        // Because freecoinsbool is set as well, BuyCoinsPanel opens together with the shop.
        freecoinsbool = true;
        OpenPanel = true;
        Managers.Arrangement.Anim.Play("mrsupizdumaterinu");
    }

    public void OpenFree()
    {
        freecoinsbool = true;
    }

    public void OpenBuy()
    {
        buycoinspanelbool = true;
    }

    /// <summary>
    /// Clearing OpenPanel hides the shop on the next frame, and the arrangement animator returns to
    /// "iddle".
    /// </summary>
    public void CloseMain()
    {
        Managers.Arrangement.Anim.Play("iddle");
        OpenPanel = false;

        StartCoroutine(Close(0.1f));
    }

    /// <summary>
    /// Both sub-panel flags are cleared before the main close, so neither sub-panel reopens with
    /// the next shop.
    /// </summary>
    public void CloseBUYfree()
    {
        freecoinsbool = false;
        buycoinspanelbool = false;
        CloseMain();
    }

    IEnumerator Close(float Time)
    {
        yield return new WaitForSeconds(Time);

        if (Managers.Room.livingRoom.activeInHierarchy)
        {
        }

        else if (!Managers.Room.livingRoom.activeInHierarchy)
        {
        }
    }

    /// <summary>
    /// TurnOff reverses this exactly, showing the same five groups and the banner again.
    /// </summary>
    public void TurnOn()
    {
        Icons.SetActive(false);
        Icons1.SetActive(false);
        Icons2.SetActive(false);
        Icons3.SetActive(false);
        Icons4.SetActive(false);
        adsUnity.HideBanner();
    }

    public void TurnOff()
    {
        Icons.SetActive(true);
        Icons1.SetActive(true);
        Icons2.SetActive(true);
        Icons3.SetActive(true);
        Icons4.SetActive(true);
        adsUnity.ShowBanner();
    }
}
