/*
 * Shows the time since Start as hh:mm:ss and updates it every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class GetTime : MonoBehaviour
{
    private int hour;
    private int minute;
    private int second;

    private float timeSpend;

    Text text_timeSpend;

    // Use this for initialization
    void Start()
    {
        text_timeSpend = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Adds scaled frame time, so the clock slows or stops when Time.timeScale changes.
        timeSpend += Time.deltaTime;
        // For example, 3725 seconds gives 1 hour, then (3725 − 3600) / 60 = 2 minutes, then 5
        // seconds: 01:02:05. D2 pads to at least two digits, so hours above 99 show in full.
        hour = ((int)timeSpend / 3600);
        minute = (((int)timeSpend - hour * 3600) / 60);
        second = ((int)timeSpend - hour * 3600) - minute * 60;
        text_timeSpend.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
    }
}
