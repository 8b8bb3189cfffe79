/*
 * Moves a character along the ts waypoints on random timers and ends the game in defeat when it
 * advances past the last one. FixedUpdate copies both end flags from the shared TimeCounter and
 * does nothing more while either is set. At waypoint 1, keeping the cumera light on it for ttd
 * rounded seconds sends it back to waypoint 0. Away from waypoint 1 it moves after MoveTime; at
 * waypoint 1 with the light off it moves after DoorTime. Holding the mouse on this object keeps
 * the light on, and releasing turns it off.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;
using UnityEngine.UI;

public class Mokich : MonoBehaviour
{
    public GameObject DeepDarkPannelDefeat;
    public float time;
    public List<Transform> ts;
    public bool isEnd;
    public int currentPoint;
    public int MoveTime;
    public int timeRound;
    public AudioSource end;
    public cumera cumera;
    public int DoorTime;
    public float defTime;
    public int defTimeR;
    public int ttd;
    public TimeCounter GameTime;
    public AudioSource AudioDimamono;
    public superkrutilka InteractSwitch;
    public Text killerText;
    public bool isTimeEnd;

    private void Start()
    {
        // The int overload of Random.Range excludes its upper bound, so move delays run 5 to 14
        // seconds and door delays 15 to 19.
        MoveTime = Random.Range(5, 15);
        DoorTime = Random.Range(15, 20);
    }

    private void FixedUpdate()
    {
        isEnd = GameTime.isEnd;
        isTimeEnd = GameTime.isTimeEnd;

        if (!isEnd && !isTimeEnd)
        {
            time += Time.deltaTime;
            timeRound = Mathf.RoundToInt(time);
            // Light time only builds while the light stays on at waypoint 1. Any other step zeroes
            // it, so the hold must be unbroken.
            if (currentPoint == 1 && cumera.IsLight)
            {
                defTime += Time.deltaTime;

            }
            else
            {
                defTime = 0;
            }
            defTimeR = Mathf.RoundToInt(defTime);

        if (defTimeR >= ttd && currentPoint == 1 && cumera.IsLight)
        {
            time = 0;
            MokichReset();
            MoveTime = Random.Range(5, 15);
            DoorTime = Random.Range(15, 20);

        }
        else if (timeRound >= MoveTime && currentPoint != 1)
        {
            
           
            time = 0;
            MokichMove();
            MoveTime = Random.Range(5, 15);
            DoorTime = Random.Range(15, 20);
        }
        else if (timeRound >= DoorTime && currentPoint == 1 && cumera.IsLight == false)
        {
            
            
            time = 0;
            MokichMove();
            MoveTime = Random.Range(5, 15);
            DoorTime = Random.Range(15, 20);
        }
        }

    }

    public void MokichReset() 
    {
        time = 0;
        transform.position = ts[0].position;
        currentPoint = 0;
    }
    
    
    private void OnMouseDrag()
    {
        cumera.LightOn();
    }
    private void OnMouseUp()
    {
        cumera.LightOff();
    }
    
    public void MokichMove()
    {
        // Advancing from the final index stops the game clock and shows the defeat panel instead
        // of moving.
        if (currentPoint == ts.Count - 1) 
        {
            GameTime.isEnd = true;
            isEnd = true;
            gameObject.GetComponent<AudioSource>().Play();
            killerText.text = "тебя убил суперниндзя";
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
