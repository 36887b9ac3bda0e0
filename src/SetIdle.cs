/*
 * Zeroes Move on state entry, which PlayerManager's Update treats as idle.
 */
using UnityEngine;

public class SetIdle : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetInteger("Move", 0);
    }
}
