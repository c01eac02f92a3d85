/*
 * Only stores a SoapClones object set in the Inspector and a private CharacterSoundPlayer field.
 */
using UnityEngine;

public class foottouchl : MonoBehaviour {
    CharacterSoundPlayer Sound;
    public GameObject SoapClones;
}
