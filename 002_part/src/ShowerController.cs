/*
 * Makes the shower head draggable and lets it wash off soap bubbles. Pressing the head stops any
 * return glide, starts the sound and particles, and records the offset between the object and the
 * cursor at the object's screen depth. Dragging follows the cursor with y kept between 2.7 and 5.
 * Inside a narrow x window it raises the static _ShowerAttach flag for 2 s, which Stroksi reads,
 * and pushes and shrinks every object tagged "sope-sphere". Releasing glides back to the start
 * point and clears Soap's sphere list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowerController : MonoBehaviour
{
    /// <summary>
    /// Static so Stroksi can read it. ShowerTry sets it true and clears it 2 s after the most
    /// recent hit.
    /// </summary>
    public static bool _ShowerAttach;

    public float retrunSpeed = 1.3f;

    public ParticleSystem emit;

    public Soap soap;

    private Vector3 _startPosition;

    private Vector3 _screenPoint;

    private Vector3 _offset;

    /// <summary>
    /// Kept so a new press can stop a glide that is still running.
    /// </summary>
    private Coroutine _retrunToStart;

    private Coroutine _showerTry;

    private float _removeCNT;

    private AudioSource _showerSound;

    public void Awake()
    {
        _startPosition = gameObject.transform.position;
        _removeCNT = 0;
        _showerSound = GetComponent<AudioSource>();
    }

    void Update()
    {
       
    }
    
    void OnMouseDown()
    {
        if (_retrunToStart != null) StopCoroutine(_retrunToStart);
        _showerSound.Play();

        emit.enableEmission = true;

        _screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        // Keeps the grab point under the cursor, so the head does not jump to centre on the mouse.
        _offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));
    }

    void OnMouseDrag()
    {
        if (Managers.Room.OpenPause == false)
        {
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);

            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + _offset;

            // For example, a drag that would put y at 6 leaves it at 5.
            curPosition.y = Mathf.Clamp(curPosition.y, 2.7f, 5f);

            transform.position = curPosition;

            // The counter grows every drag frame and resets only after a hit. Time spent outside
            // the window therefore lets the first frame back inside trigger at once, and hits then
            // repeat about every 0.03 s.
            if (_removeCNT > 0.03)
            {
                // The head must sit between x = -9.784821 and x = -9.183673 for the spheres to be
                // affected.
                if (transform.position.x < -9.183673f)
                {
                    if (transform.position.x > -9.784821f)
                    {
                        // Each hit restarts the 2 s timer, so the flag clears 2 s after the last hit.
                        if (_showerTry != null) StopCoroutine(_showerTry);
                        _showerTry = StartCoroutine(ShowerTry(2f));

                        Debug.Log("KreceSe");

                        GameObject[] soapSpheres = GameObject.FindGameObjectsWithTag("sope-sphere");
                        if (soapSpheres != null)
                        {
                            foreach (var item in soapSpheres)
                            {
                                item.GetComponent<Rigidbody>().AddForce(Random.Range(-0.2f, 0.2f), -0.8f, 0);

                                // Scale is reduced by scale × deltaTime. At deltaTime 0.02 each
                                // hit shrinks a sphere by 2%.
                                item.transform.localScale -= item.transform.localScale * Time.deltaTime;

                            }

                            Debug.Log("blab llas");
                        }

                        _removeCNT = 0;
                    }
                }
            }
          
            _removeCNT += Time.deltaTime;
        }
    }

    public void OnMouseUp()
    {
        _showerSound.Stop();

        emit.enableEmission = false;

        _retrunToStart = StartCoroutine(MoveFromTo(gameObject.transform,
                                                   gameObject.transform.position,
                                                   _startPosition,
                                                   retrunSpeed));
        // Lets Soap spawn up to its 80-sphere limit again.
        soap.RestSphereList();

        ParticleCollider._ParticleCollider = false;
    }

    /// <summary>
    /// Moves one Lerp step with factor smoothDeltaTime, then waits 0.1 s without looping.
    /// </summary>
    public IEnumerator ReturnToStartPostion()
    {
        gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, _startPosition, Time.smoothDeltaTime);

        yield return new WaitForSeconds(0.1f);
    }
     
    /// <summary>
    /// The step is speed / distance × fixedDeltaTime, giving a constant speed in units per second.
    /// For example, speed 1.3, distance 2.6 and fixedDeltaTime 0.02 give 0.01 per step, about 100
    /// physics steps or 2 s. The final assignment snaps to b because t ends just above 1.
    /// </summary>
    IEnumerator MoveFromTo(Transform objectToMove, Vector3 a, Vector3 b, float speed)
    {
        float step = (speed / (a - b).magnitude) * Time.fixedDeltaTime;
        float t = 0;
        while (t <= 1.0f)
        {
            t += step;
            objectToMove.position = Vector3.Lerp(a, b, t);
            yield return new WaitForFixedUpdate();
        }
        objectToMove.position = b;
    }

    IEnumerator ShowerTry(float time)
    {
        _ShowerAttach = true;
        yield return new WaitForSeconds(time);
        _ShowerAttach = false;
    }
}
