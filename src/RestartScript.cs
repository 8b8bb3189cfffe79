/*
 * Puts a finished round back to its start. Both chasers return to waypoint 0, the generator
 * refills to 60 with power restored, the end flags and win timer clear, and the ambient track is
 * stopped and played again from the beginning.
 */
using UnityEngine;

public class RestartScript : MonoBehaviour
{
    public DIMAS Dimas;
    public Mokich Mokich;
    public generator Generator;
    public GameObject DefeatPannel;
    public TimeCounter Time;
    public AudioSource AudioDimas;
    public AudioSource AudioMokich;
    public AudioSource AudioDimamono;
    public superkrutilka InteractSwitch;
    public void Restart()
    {
        Dimas.DimasReset();
        Mokich.MokichReset();
        Generator.timetoloose = 60;
        Generator.door.IsPower = true;
        DefeatPannel.SetActive(false);
        Time.isEnd = false;
        Time.isTimeEnd = false;
        AudioDimas.Stop();
        AudioMokich.Stop();
        AudioDimamono.Stop();
        AudioDimamono.Play();
        InteractSwitch.CnvSwitch2();
        Time.timeToWin = 0;
    }
}
