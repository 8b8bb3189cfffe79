/*
 * Plays the attached AudioSource each time this object's collider is clicked.
 */
using UnityEngine;

public class EasterEgg : MonoBehaviour
{
    private void OnMouseDown()
    {
        this.gameObject.GetComponent<AudioSource>().Play();
    }
}
