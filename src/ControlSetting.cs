/*
 * Turns control events into fixed PlayerPrefs floats under race, brake, steer and cam; each call
 * overwrites the stored value, and nothing here reads them back.
 */
using UnityEngine;

public class ControlSetting : MonoBehaviour
{

    private GameObject CAR;

    // Use this for initialization
    void Start()
    {
        CAR = GameObject.FindGameObjectWithTag("CAR");
    }

    public void Race_D()
    {
        PlayerPrefs.SetFloat("race", 1f);
        PlayerPrefs.SetFloat("brake", 0f);
    }

    public void Race_U()
    {
        PlayerPrefs.SetFloat("race", 0f);
        PlayerPrefs.SetFloat("brake", 1f);
    }

    public void Reverse_D()
    {
        // Reverse shares the race key with -1, so race spans -1 to 1.
        PlayerPrefs.SetFloat("race", -1f);
        PlayerPrefs.SetFloat("brake", 0f);
    }
    
    public void Reverse_U()
    {
        PlayerPrefs.SetFloat("race", 0f);
        PlayerPrefs.SetFloat("brake", 1f);
    }

    public void HB_D()
    {
        // race is left untouched, so brake 1 can coexist with race 1 or -1.
        PlayerPrefs.SetFloat("brake", 1f);
    }

    public void HB_U()
    {
        PlayerPrefs.SetFloat("brake", 0f);
    }

    public void cam()
    {
        // cam is only ever set to 1; no method here resets it.
        PlayerPrefs.SetFloat("cam", 1f);
    }

    public void left_down()
    {
        PlayerPrefs.SetFloat("steer", -1f);
    }

    public void left_up()
    {
        // Releasing either side zeroes steer, even if the other side is still held.
        PlayerPrefs.SetFloat("steer", 0f);
    }

    public void right_down()
    {
        PlayerPrefs.SetFloat("steer", 1f);
    }

    public void right_up()
    {
        PlayerPrefs.SetFloat("steer", 0f);
    }

}
