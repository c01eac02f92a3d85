/*
 * A manager that stores booleans in PlayerPrefs as the integers 0 and 1, and flushes PlayerPrefs
 * to disk when the app loses focus or when SavePrefs is called. Startup only marks the manager as
 * Started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrefsManager : MonoBehaviour, IGameManager
{
    public ManagerStatus status { get; private set; }

    private const int StorageFalse = 0;
    private const int StorageTrue = 1;

    private int _canQuit;

    public void Startup()
    {
        status = ManagerStatus.Started;
    }

    public void Update()
    {
    }

    public void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            PlayerPrefs.Save();
        }
    }

    public static void SetBool(string key, bool value)
    {
        int storageValue = (value) ? StorageTrue : StorageFalse;
        PlayerPrefs.SetInt(key, storageValue);
    }

    public static bool GetBool(string key)
    {
        // A missing key reads as 0, so this returns false. Any stored value other than 1, for
        // example 5, also returns false.
        int storageValue = PlayerPrefs.GetInt(key);
        return (storageValue == StorageTrue);
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        // The default is encoded the same way, so a missing key with defaultValue true reads back
        // as 1 and returns true.
        int storageValue = (defaultValue) ? StorageTrue : StorageFalse;

        storageValue = PlayerPrefs.GetInt(key, storageValue);

        return (storageValue == StorageTrue);
    }

    public void SavePrefs()
    {
        PlayerPrefs.Save();
    }
}
