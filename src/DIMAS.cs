/*
 * Moves a character along the ts waypoints on random timers, turning it toward the cumera
 * transform every physics step, and ends the game if it advances past the last waypoint. Timers
 * only advance while neither end flag, copied each step from the shared TimeCounter, is set. At
 * waypoint 3 the door decides the outcome. Keeping it shut for TimeToDefend rounded seconds resets
 * the character to waypoint 0; otherwise it moves on after DoorTime.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;
using UnityEngine.UI;

public class DIMAS : MonoBehaviour
{
    public GameObject DeepDarkPannelDefeat;
    public float time;
    public List<Transform> ts;
    public Transform cumera;
    public bool isEnd;
    public int currentPoint;
    public int MoveTime;
    public door Door;
    public AudioSource end;
    public int DoorTime;
    public int timeRound;
    public float defTime;
    public int defTimeR;
    public int TimeToDefend;
    public TimeCounter GameTime;
    public AudioSource AudioDimamono;
    public superkrutilka InteractSwitch;
    public Text killerText;
    public bool isTimeEnd;

    private void Start()
    {
        // The int overload excludes its upper bound, so move delays run 20 to 39 seconds and door
        // delays 15 to 19.
        MoveTime = Random.Range(20, 40);
        DoorTime = Random.Range(15, 20);
    }

    private void FixedUpdate()
    {
        gameObject.transform.LookAt(cumera);
        isEnd = GameTime.isEnd;
        isTimeEnd = GameTime.isTimeEnd;

        if (!isEnd && !isTimeEnd)
        {
            time += Time.deltaTime;
            timeRound = Mathf.RoundToInt(time);
            if (currentPoint == 3 && Door.IsOpen == false)
            {
                defTime += Time.deltaTime;
                defTimeR = Mathf.RoundToInt(defTime);

            }
            else 
            {
                defTime = 0;
            }


        if (defTimeR >= TimeToDefend && currentPoint == 3 && Door.IsOpen == false)
        {
            DimasReset();
            time = 0;
            MoveTime = Random.Range(20, 40);
            DoorTime = Random.Range(15, 20);

        }

        if (timeRound >= MoveTime && currentPoint != 3)
        {
            
            DimasMove();
            time = 0;
            MoveTime = Random.Range(20, 40);
            DoorTime = Random.Range(15, 20);
        }
        else if (timeRound >= DoorTime && currentPoint == 3)
        {
            
            DimasMove();
            time = 0;
            MoveTime = Random.Range(20, 40);
            DoorTime = Random.Range(15, 20);
        }
        }
    }

    public void DimasReset() 
    {
        time = 0;
        transform.position = ts[0].position;
        currentPoint = 0;
    }

    /// <summary>
    /// Index ts.Count - 1 is the final waypoint. Advancing from it sets the clock's isEnd, plays
    /// this object's sound, shows the defeat panel, toggles the tablet canvases and stops the
    /// ambient track.
    /// </summary>
    public void DimasMove()
    {
        if (currentPoint == ts.Count - 1) 
        {
            GameTime.isEnd = true;
            isEnd = true;
            gameObject.GetComponent<AudioSource>().Play();
            killerText.text = "тебя убил Жорик";
            DeepDarkPannelDefeat.SetActive(true);
            InteractSwitch.CnvSwitch2();
            AudioDimamono.Stop();
        }
        else
        { 
        transform.position = ts[currentPoint + 1].position;
        currentPoint++;
        }
    }



}
