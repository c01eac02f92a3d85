using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs on every entry to this state. tmp must carry a CharacterSoundPlayer.
/// </summary>
public class PlayHii : StateMachineBehaviour
{
    public GameObject tmp;

   
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int LayerIndex)
    {
        tmp.GetComponent<CharacterSoundPlayer>().PlayAnim_1();
    }
}
