/*
 * Only stores a SoapClones object reference that can be set in the Inspector, with no behaviour.
 */
using UnityEngine;

public class touchFoot : MonoBehaviour
{
    public GameObject SoapClones;
}
