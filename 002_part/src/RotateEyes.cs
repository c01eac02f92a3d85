using UnityEngine;

public class RotateEyes : MonoBehaviour
{
    public Transform lookingObj;

    public Vector3 LookingMouse;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The gaze target is the point 50 units along the mouse ray.
        LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(50);

        // Only x and y follow the mouse; the z of 92 is fixed.
        lookingObj.LookAt(new Vector3(LookingMouse.x, LookingMouse.y, 92f));
    }  
}
