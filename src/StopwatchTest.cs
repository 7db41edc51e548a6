/*
 * Counts elapsed time up while stopwatchActive is set and a separate value down from 180 while
 * countdownActive is set. Each frame it adds or subtracts Time.deltaTime and mirrors both values
 * as millisecond strings. The start and stop methods only flip the flags, so callers reset
 * currentTime themselves.
 */
using UnityEngine;

public class StopwatchTest : MonoBehaviour
{
    public bool stopwatchActive;
    public bool countdownActive;
    public float currentTime;
    public float currentTimeCountdown;
    public string currentTimeString;
    public string currentTimeStringCountdown;
    void Start()
    {
        currentTime = 0;
        currentTimeCountdown = 180;
    }


    void Update()
    {
        if(stopwatchActive == true)
        {
            currentTime = currentTime + Time.deltaTime;
            // Unformatted ToString keeps any fraction; 1.5 s gives "1500".
            currentTimeString = (currentTime*1000).ToString();
        }
        if (countdownActive == true)
        {
            currentTimeCountdown = currentTimeCountdown - Time.deltaTime;
            currentTimeStringCountdown = (currentTimeCountdown * 1000).ToString();
        }
    }
    public void StartStopwatch()
    {
        stopwatchActive = true;
    }
    public void StopStopwatch()
    {
        stopwatchActive = false;
    }
    public void StartCountdown()
    {
        countdownActive = true;
    }
    public void StopCountdown()
    {
        countdownActive = false;
    }
}
