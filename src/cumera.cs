/*
 * Controls the viewing camera. Four methods snap its position and rotation to the office anchor or
 * to one of three camera anchors. CmrLookSwitch flips IsUp and passes it to the animator. LightOn
 * and LightOff switch the spotlight and keep IsLight in step.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.Audio;

public class cumera : MonoBehaviour
{
    public Transform office;
    public Transform cum1;
    public Transform cum2;
    public Transform cum3;
    public GameObject spotlight;
    /// <summary>
    /// Mokich reads this every physics step to decide whether its light timer builds.
    /// </summary>
    public bool IsLight;
    public bool IsUp;
    
   

    public Animator animator;
   

    public void CmrLookSwitch()
    {
        if (IsUp)
        {
            IsUp = false;
            animator.SetBool("IsUp", IsUp);

        }
        else
        {
            IsUp = true;
            animator.SetBool("IsUp", IsUp);

        }
    }




    public void LightOn() 
    {
        spotlight.SetActive(true);
        IsLight = true;
    }
    
     public void LightOff()
    {
        spotlight.SetActive(false);
        IsLight = false;
    }

   


    public void ExitCum()
    {
        transform.position = office.position;
        transform.rotation = office.rotation;
    }


    public void Cum1()
    {
        transform.position = cum1.position;
        transform.rotation = cum1.rotation;
    }

    public void Cum2()
    {
        transform.position = cum2.position;
        transform.rotation = cum2.rotation;
    }

    public void Cum3()
    {
        transform.position = cum3.position;
        transform.rotation = cum3.rotation;
    }

}
