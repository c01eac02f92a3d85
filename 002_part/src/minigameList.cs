/*
 * Button handlers that load scenes by build index: 2 and 3 for the two games, and 0 to close the
 * list.
 */
using UnityEngine;

public class minigameList : MonoBehaviour{

    // Use this for initialization
    void Start() {

    }
    public void OpenCircleGame() { UnityEngine.SceneManagement.SceneManager.LoadScene(2); }
    public void OpenTapAndJump() { UnityEngine.SceneManagement.SceneManager.LoadScene(3); }

    public void CloseGameList() { UnityEngine.SceneManagement.SceneManager.LoadScene(0); }
}
