/*
 * Loops a puff animation: three smoke objects show one at a time for 0.15 s each, then all stay
 * hidden for 0.5 s, giving a 0.95 s cycle. OnEnable hides them and starts the loop. Unity stops
 * the coroutine when the object is disabled, so each enable restarts the loop from the first puff.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmokingAnim : MonoBehaviour
{
    void OnEnable()
    {
        smoke1.SetActive(false);
        smoke2.SetActive(false);
        smoke3.SetActive(false);
        StartCoroutine(Smoking());
    }

    IEnumerator Smoking()
    {
        while (true)
        {
            smoke1.SetActive(true);
            smoke2.SetActive(false);
            smoke3.SetActive(false);
            yield return new WaitForSeconds(0.15f);
            smoke1.SetActive(false);
            smoke2.SetActive(true);
            smoke3.SetActive(false);
            yield return new WaitForSeconds(0.15f);
            smoke1.SetActive(false);
            smoke2.SetActive(false);
            smoke3.SetActive(true);
            yield return new WaitForSeconds(0.15f);
            smoke1.SetActive(false);
            smoke2.SetActive(false);
            smoke3.SetActive(false);
            yield return new WaitForSeconds(.5f);
        }
    }

    /// <summary>
    /// These must be set before the component is enabled, because OnEnable uses them at once.
    /// </summary>
    public GameObject smoke1;
    public GameObject smoke2;
    public GameObject smoke3;
}
