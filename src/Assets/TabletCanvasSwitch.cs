/*
 * Calls CnvSwitch on the animated object's superkrutilka both when this animator state is entered
 * and when it is left.
 */
using UnityEngine;

public class TabletCanvasSwitch : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.GetComponent<superkrutilka>().CnvSwitch();
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.GetComponent<superkrutilka>().CnvSwitch();
    }
}
