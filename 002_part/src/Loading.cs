using UnityEngine;

/// <summary>
/// isFocus1 is the app's focus as OnApplicationFocus last reported it; PlayerManager reads it after a
/// scene load.
/// </summary>
public class Loading : MonoBehaviour
{
	public static bool isFocus1;

	void OnApplicationFocus(bool focus)
	{
		isFocus1 = focus;
	}
}
