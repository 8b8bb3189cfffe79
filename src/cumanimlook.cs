/*
 * Holds two toggles, IsTurned and IsHide2. Each flips its bool and copies it to the animator
 * parameter of the same name. SemaChe reads IsHide2 to decide whether to retreat.
 */
using UnityEngine;

public class cumanimlook : MonoBehaviour
{
    public bool IsTurned = false;
    public Animator animator;
    public bool IsHide2;
    public void CmrLookSwitch()
    {
        if (IsTurned)
        {
            IsTurned = false;
            animator.SetBool("IsTurned", IsTurned);

        }
        else
        {
            IsTurned = true;
            animator.SetBool("IsTurned", IsTurned);

        }
    }
    public void hideSwitch2()
    {
        if (IsHide2)
        {
            IsHide2 = false;
            animator.SetBool("IsHide2", IsHide2);
        }
        else
        {
            IsHide2 = true;
            animator.SetBool("IsHide2", IsHide2);
        }
    }

}
