/*
 * Copies the open state to the animator every frame. While powered, holding the mouse on the door
 * closes it and releasing opens it. Without power, Update forces it open every frame, overriding
 * Close and drags.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.Audio;

public class door : MonoBehaviour
{

    public bool IsOpen = true;
    public bool IsPower = true;
    public Animator animator;
      

    public void Update()
    {
        if (IsPower == false)
        {
            IsOpen = true;
        }
        animator.SetBool("IsOpen", IsOpen);

    }
    public void Open()
    {
        IsOpen = true;
        gameObject.GetComponent<AudioSource>().Play();
    }
    public void Close() 
    {
        IsOpen = false;
    }
    private void OnMouseDrag()
    {
        if (IsPower)
        {
            IsOpen = false;
        }

    }

    private void OnMouseUp()
    {
        if (IsPower)
        {           
        IsOpen = true;
        }
    }
}
