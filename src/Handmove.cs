/*
 * Shows a hint hand once five seconds pass without a click, sliding it over and over between two
 * occupied employee grids whose employees share a level. Each mouse press stops the timer,
 * finishes and kills the tween and parks the object off screen, and each release restarts the
 * timer.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class Handmove : MonoBehaviour
{
    private bool m_down = false;
    private Tweener myTweener;
    private int firstPosition = 0;
    private int secondPosition = 0;
    private bool isShow = false;

    void Start()
    {
        StartCoroutine("CustomeTimer");
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Destroy(gameObject.GetComponent<Canvas>());
            StopCoroutine("CustomeTimer");
            myTweener.Kill(true);
            gameObject.transform.position = new Vector3(5000f, 0, 0);
        }
        if (Input.GetMouseButtonUp(0))
        {
            StartCoroutine("CustomeTimer");
        }
    }

    IEnumerator start()
    {
        yield return new WaitForSeconds(3.0f);
        this.gameObject.transform.SetSiblingIndex(26);
    }

    IEnumerator CustomeTimer()
    {
        yield return new WaitForSeconds(5.0f);
        CreateEmployee();
    }

    public void CreateEmployee()
    {
        // The inner loop only accepts entries after the outer one, so each unordered pair is
        // tested once, and the first matching pair wins. With three entries, the pairs tried are
        // 1-2, 1-3 and 2-3.
        foreach (KeyValuePair<int, EmployeeContainer> first in SaveData.Instance.Employees)
        {
            secondPosition = 0;
            firstPosition++;

            foreach (KeyValuePair<int, EmployeeContainer> second in SaveData.Instance.Employees)
            {
                secondPosition++;
                if (secondPosition > firstPosition && second.Value.HasData && first.Value.HasData && first.Value.Grid.Container.EpyData.Level == second.Value.Grid.Container.EpyData.Level)
                {
                    DoMove(first.Value.Grid.transform.position, second.Value.Grid.transform.position);
                    // The counters are fields, so they are reset on both exits and the next call
                    // starts again from the first entry.
                    firstPosition = secondPosition = 0;
                    return;
                }
            }
        }
        firstPosition = secondPosition = 0;
    }

    void DoMove(Vector3 from, Vector3 to)
    {
        this.transform.position = from;
        myTweener = transform.DOMove(to, 4f, false);
        transform.DOPlayForward();
        // A loop count of -1 repeats forever, so only the kill on a mouse press in Update stops
        // the movement.
        myTweener.SetLoops(-1);
    }
}
