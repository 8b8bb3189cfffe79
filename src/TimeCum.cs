/*
 * Writes the TimeCounter clock, rounded to whole seconds, to a UI text every physics step.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimeCum : MonoBehaviour
{
    public TimeCounter Time;
    public Text Ttext;
    public int TTT;


    private void FixedUpdate()
    {
    
        TTT = Mathf.RoundToInt(Time.timeToWin);
        Ttext.text = TTT.ToString();
    }
}
