using UnityEngine;

public class closewarderobeandarangmant : MonoBehaviour
{
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Leaves arrangement mode through the shared arrangement manager.
    /// </summary>
    public void Close()
    {
        Managers.Arrangement.ArrangementMode(false);
    }
}
