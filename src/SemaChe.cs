/*
 * Moves a character one waypoint every MoveTime seconds while it faces the cumanimlook camera, and
 * opens the door as it leaves waypoint 0. At the second-to-last waypoint, if IsHide2 is set, it
 * returns to the start and closes the door. From the last waypoint it sets isEnd and plays its
 * sound, which also stops its timer.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

public class SemaChe : MonoBehaviour
{
    public float time;
    public List<Transform> ts;
    public bool isEnd;
    public int currentPoint;
    public int MoveTime;
    public AudioSource end;
    public cumanimlook cumera;
    public door door;
    private void Update()
    {
        transform.LookAt(cumera.transform);
        if (!isEnd)
        {
            time += Time.deltaTime;
        }
        if (time >= MoveTime)
        {
            SemaCheMove();
            time = 0;
        }
    }

    public void SemaCheMove()
    {
        if (currentPoint == 0)
        {
            door.Open();
        }
        if (currentPoint == ts.Count - 2 && cumera.IsHide2 == true)
        {
            transform.position = ts[0].position;
            currentPoint = 0;
            door.Close();
        }
        else if (currentPoint == ts.Count - 1)
        {
           isEnd = true;
            gameObject.GetComponent<AudioSource>().Play();

        }
        else 
        { 
        transform.position = ts[currentPoint + 1].position;
        currentPoint++;
        }
    }

}
