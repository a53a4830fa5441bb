using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class Handmove : MonoBehaviour
{
    private bool m_down = false;
    private Tweener myTweener;
    private int num1 = 0;
    private int num2 = 0;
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
        foreach (KeyValuePair<int, EmployeeContainer> item in SaveData.Instance.Employees)
        {
            num2 = 0;
            num1++;

            foreach (KeyValuePair<int, EmployeeContainer> item2 in SaveData.Instance.Employees)
            {
                num2++;
                if (num2 > num1 && item2.Value.HasData && item.Value.HasData && item.Value.Grid.Container.EpyData.Level == item2.Value.Grid.Container.EpyData.Level)
                {
                    DoMove(item.Value.Grid.transform.position, item2.Value.Grid.transform.position);
                    num1 = num2 = 0;
                    return;
                }
            }
        }
        num1 = num2 = 0;
    }

    void DoMove(Vector3 item1, Vector3 item2)
    {
        this.transform.position = item1;
        myTweener = transform.DOMove(item2, 4f, false);
        transform.DOPlayForward();
        myTweener.SetLoops(-1);
    }
}
