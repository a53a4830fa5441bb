/*
 * Loading screen that loads the Main scene in the background with activation held back, lights
 * three dots one per second, then clears them and lights them again. Each frame it spins the ball
 * and eases the slider toward load progress. Only when the slider reaches exactly 1 is the scene
 * allowed to activate.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public Slider slider;
    float value;
    AsyncOperation async;
    public GameObject[] obj_Point;
    public Image img_Ball;

    void Start()
    {
        StartCoroutine(Point1());
        slider.value = 0;
        // StartCoroutine runs Load up to its first yield at once, so async is set here before the
        // first Update reads it.
        StartCoroutine(Load());
    }

    IEnumerator Point1()
    {
        yield return new WaitForSeconds(1.0f);
        obj_Point[0].gameObject.SetActive(true);
        StartCoroutine(Point2());
    }

    IEnumerator Point2()
    {
        yield return new WaitForSeconds(1.0f);
        obj_Point[1].gameObject.SetActive(true);
        StartCoroutine(Point3());
    }

    IEnumerator Point3()
    {
        yield return new WaitForSeconds(1.0f);
        obj_Point[2].gameObject.SetActive(true);
        StartCoroutine(Point4());
    }

    IEnumerator Point4()
    {
        // This blanks all three dots and relights them one per second, and Point6 ends the chain
        // with all three left on.
        obj_Point[0].gameObject.SetActive(false);
        obj_Point[1].gameObject.SetActive(false);
        obj_Point[2].gameObject.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        obj_Point[0].gameObject.SetActive(true);
        StartCoroutine(Point5());
    }

    IEnumerator Point5()
    {
        yield return new WaitForSeconds(1.0f);
        obj_Point[1].gameObject.SetActive(true);
        StartCoroutine(Point6());
    }

    IEnumerator Point6()
    {
        yield return new WaitForSeconds(1.0f);
        obj_Point[2].gameObject.SetActive(true);
    }

    IEnumerator Load()
    {
        async = SceneManager.LoadSceneAsync("Main");
        async.allowSceneActivation = false;
        yield return async;

    }

    void Update()
    {
        img_Ball.transform.Rotate(new Vector3(0, 0, -1));
        value = async.progress;
        // While allowSceneActivation is false, Unity stops progress at 0.9, so 0.9 counts as
        // finished.
        if (async.progress >= 0.9f) { value = 1; }
        if (value != slider.value)
        {
            // Each frame the slider covers a deltaTime share of the remaining gap. At 60 fps,
            // going from 0 toward 1, the first step is about 0.017, so the slider never lands on
            // the target exactly, and the 0.01 snap below finishes it.
            slider.value = Mathf.Lerp(slider.value, value, Time.deltaTime);
            if (Mathf.Abs(value - slider.value) <= 0.01f)
            {
                slider.value = value;
            }
        }
        // Exactly 1 is only reached through the snap, which in turn needs progress to have reached
        // 0.9.
        if (slider.value == 1)
        {
            async.allowSceneActivation = true;
        }
    }
}
