/*
 * Makes the soap bar draggable and has it leave bubble spheres on the character. Pressing swaps
 * the active colliders so only the soap collider is enabled, starts the sound and records the
 * cursor offset. Each drag frame with fewer than 80 spheres casts a ray from the cursor. A hit on
 * the object named "soap-collider" spawns a sphere under EmptySapun, and then the soap follows the
 * cursor. Releasing glides back from the halfway point and restores the play, eat and head
 * colliders. The sphere list is cleared from ShowerController when the shower is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Soap : MonoBehaviour
{
    public GameObject soapCollider;
    public GameObject playCollider;
    public GameObject eatCollider;
    public GameObject HeadCollider;

    public GameObject soapSphere;

    /// <summary>
    /// Static, reset to false in Awake and set to true when the first sphere spawns.
    /// </summary>
    public static bool _isSoap;
    public GameObject EmptySapun;

    public GameObject soapClone;

    private Vector3 _startPosition;

    private Vector3 _screenPoint;

    private Vector3 _offset;

    private Coroutine _retrunToStart;

    /// <summary>
    /// Counts spawned spheres for the 80 cap. RestSphereList clears it but does not destroy the
    /// spheres.
    /// </summary>
    private List<GameObject> _sopeSpheres;

    public float retrunSpeed = 1.3f;

    /// <summary>
    /// Nothing in this class raises it above 0. The spawn check therefore passes on every drag
    /// frame whose ray hits "soap-collider", and the branch that sets it to 3 never runs.
    /// </summary>
    private float _instantiateCNT;

    private GameObject _sphereClone;

    private AudioSource _soapSound;

    public void Awake()
    {
        _isSoap = false;
        _startPosition = gameObject.transform.position;
        _instantiateCNT = 0;
        _sopeSpheres = new List<GameObject>();
        _soapSound = GetComponent<AudioSource>();
    }

    void Update()
    {
       
    }

    void OnMouseDown()
    {
        if (_retrunToStart != null) StopCoroutine(_retrunToStart);
        _soapSound.Play();

        _screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
                                                                                   
        _offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));

        // While dragging, only the soap collider is active, so the ray can hit it rather than the
        // play, eat or head colliders.
        soapCollider.SetActive(true);
        playCollider.SetActive(false);
        eatCollider.SetActive(false);
        HeadCollider.SetActive(false);
    }

    void OnMouseDrag()
    {
        if (Managers.Room.OpenPause == false)
        {
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);

            // Once 80 spheres exist, the whole body is skipped, including moving the soap, so the
            // bar stays put until the list is cleared.
            if (_sopeSpheres.Count < 80)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(curScreenPoint);

                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.name == "soap-collider" && _instantiateCNT == 0)
                    {
                        // The sphere spawns 0.5 units lower in z than the soap, with the soap's
                        // rotation.
                        _sphereClone = Instantiate(soapSphere, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 0.5f), gameObject.transform.rotation) as GameObject;
                        _sphereClone.transform.parent = EmptySapun.transform;
                        // Setting parent keeps the world scale, so the local scale is reset to 1
                        // under EmptySapun afterwards.
                        _sphereClone.transform.localScale = Vector3.one;
                        _sopeSpheres.Add(_sphereClone);
                        _isSoap = true;
                    }

                    if (_instantiateCNT > 0)
                    {
                        _instantiateCNT = 3;
                    }
                }


                Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + _offset;

                transform.position = curPosition;

            }
        }
    }

    public void OnMouseUp()
    {
        _soapSound.Stop();

        _retrunToStart = StartCoroutine(MoveFromTo(gameObject.transform,
                                                   gameObject.transform.position,
                                                   _startPosition,
                                                   retrunSpeed));
        soapCollider.SetActive(false);
        playCollider.SetActive(true);
        eatCollider.SetActive(true);
        HeadCollider.SetActive(true);
    }

    public IEnumerator ReturnToStartPostion()
    {
        gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, _startPosition, Time.smoothDeltaTime);

        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator MoveFromTo(Transform objectToMove, Vector3 a, Vector3 b, float speed)
    {
        float step = (speed / (a - b).magnitude) * Time.fixedDeltaTime;
        // t starts at 0.5, so the glide begins halfway. For example, from a = (0,0,0) to b =
        // (2,0,0), the first step puts the soap at about x = 1.
        float t = 0.5f;
        while (t <= 1.0f)
        {
            t += step;
            objectToMove.position = Vector3.Lerp(a, b, t);
            yield return new WaitForFixedUpdate();
        }
        objectToMove.position = b;
    }

    public void RestSphereList()
    {
        _sopeSpheres.Clear();
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "NePropadaj")
        {
            print("nepropadaj");
        }

       else if (col.gameObject.tag == "sope-sphere")
        {
            // Writes the same scale back, which leaves it unchanged.
            col.transform.localScale = new Vector3(col.transform.localScale.x, col.transform.localScale.y, col.transform.localScale.z);

            
            // Clamps to 12 only when all three axes exceed 12. A scale of (13,13,11) is left as
            // is.
            if (col.transform.localScale.x > 12)
            {
                if (col.transform.localScale.y > 12)
                {
                    if (col.transform.localScale.z > 12)
                    {
                        col.transform.localScale = new Vector3(12, 12, 12);
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "NePropadaj")
        {

        }
    }
}
