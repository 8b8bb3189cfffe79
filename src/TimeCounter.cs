/*
 * Counts survival time and holds the isEnd and isTimeEnd flags that the chaser scripts read every
 * step. The clock runs only while neither flag is set. Once its rounded value reaches
 * timeToWinRoundStatic, it stops two sounds, sets isTimeEnd, shows the win panel, plays the win
 * sound and zeroes the clock.
 */
using UnityEngine;

public class TimeCounter : MonoBehaviour
{
    public int timeToWinRound;
    public int timeToWinRoundStatic;
    public float timeToWin;
    public bool isEnd;
    public GameObject DeepDarkPannel;
    public GameObject DeepDarkPannelDefeat;
    public AudioSource WinSound;
    public AudioSource SoundToStop1;
    public AudioSource SoundToStop2;
    public bool isTimeEnd;
    private void FixedUpdate()
    {
        if (!isEnd && !isTimeEnd)
        { 
            timeToWin += Time.deltaTime;
            timeToWinRound = Mathf.RoundToInt(timeToWin);
        }
        if (isEnd)
        {
            DeepDarkPannelDefeat.SetActive(true);
        }
        if (timeToWinRound >= timeToWinRoundStatic)
        {
            SoundToStop1.Stop();
            SoundToStop2.Stop();
            isTimeEnd = true;
            DeepDarkPannel.SetActive(true);
           
            timeToWin = 0;
            timeToWinRound = 0;
            WinSound.Play();
        }
    }

}
