/*
 * Quits the application when Escape is pressed.
 */
using UnityEngine;


public class keytest : MonoBehaviour
{

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
