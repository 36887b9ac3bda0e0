using UnityEngine;

public class Block : StateMachineBehaviour {

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	}

    /// <summary>
    /// Leaving this animator state clears the block hold flag, so PlayerManager stops updating its
    /// block state until the flag is set again.
    /// </summary>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.GetComponent<PlayerManager>().SetHoldingBlock(false);
    }
}
