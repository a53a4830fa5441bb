/*
 * Keeps one walking cat per grid slot. Each frame it finds new children of GridContent, spawns a
 * CatObj under CatPos for each, and keeps GridList and MoveObj index-aligned. It copies each
 * slot's cat sprite to its walker and starts or stops the walker from the slot's Working child.
 * Every 5 to 20 seconds it makes a random visible cat hop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextScript : MonoBehaviour
{
    public List<GameObject> Lis = new List<GameObject>();

    public List<Transform> MoveObj = new List<Transform>();

    public GameObject CatObj;
    public Transform CatPos;

    public Transform MovePos;
    public List<Transform> MoveTransLis = new List<Transform>();

    Transform GridContent;

    public List<Transform> GridList = new List<Transform>();

    public Transform GoldPos;

    public List<Transform> CatList = new List<Transform>();

    float JumpTime;
    float JumpRange;


    void Start()
    {
        // Requires at least five children on this object.
        for (int i = 0; i < 5; i++)
        {
            Lis.Add(transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < MovePos.childCount; i++)
        {
            MoveTransLis.Add(MovePos.GetChild(i).transform);
        }

        // Goes two levels up and finds GridContent by name.
        GridContent = transform.parent.parent.transform.Find("GridContent").transform;

        JumpRange = Random.Range(5f, 20f);
    }


    void Update()
    {
        for (int i = 0; i < GridContent.childCount; i++)
        {
            // Slots are only ever appended, so GridList[i] and MoveObj[i] always refer to the same
            // slot.
            if (!GridList.Contains(GridContent.GetChild(i)))
            {
                GridList.Add(GridContent.GetChild(i));
                MoveObj.Add(Instantiate(CatObj, CatPos).transform);
            }
        }

        if (CatList.Count > 0)
        {
            JumpTime += Time.deltaTime;
            // With JumpRange 12.4, a hop starts on the first frame JumpTime reaches 12.4; a new
            // range is then drawn and the timer restarts at 0.
            if (JumpTime >= JumpRange)
            {
                StartCoroutine(CatMove_UP(CatList[Random.Range(0, CatList.Count)].transform));
                JumpRange = Random.Range(5f, 20f);
                JumpTime = 0;
            }
        }
        SetMoveObj();

    }

    bool testingObjActive()
    {
        for (int i = 0; i < 5; i++)
        {
            if (Lis[i].gameObject.activeInHierarchy)
            {
                return true;
            }
        }

        return false;
    }

    public void SetMoveObj()
    {
        for (int i = 0; i < GridList.Count; i++)
        {
            // A slot with an active Cat child is eligible to hop; CatList holds the slot's Cat
            // transform, not the walker.
            if (GridList[i].Find("Cat").gameObject.activeInHierarchy)
            {
                MoveObj[i].GetComponent<Image>().sprite = GridList[i].Find("Cat").transform.GetComponent<Image>().sprite;
                if (!CatList.Contains(GridList[i].Find("Cat").transform))
                {
                    CatList.Add(GridList[i].Find("Cat").transform);
                }

            }
            else
            {
                CatList.Remove(GridList[i].Find("Cat").transform);
            }

            if (GridList[i].Find("Working").gameObject.activeInHierarchy)
            {

                // Runs every frame while Working is active; SetInitDate only sets fields, so the
                // walk continues from its current waypoint.
                MoveObj[i].GetComponent<TextMove>().SetInitDate(MoveTransLis, true, GoldPos);
            }
            else
            {
                MoveObj[i].GetComponent<TextMove>().Close();
            }
        }
    }

    /// <summary>
    /// Rises for about 0.3 seconds, then falls for about 0.3 seconds, at 350 units per second along
    /// this object's up axis; the net offset depends on frame timing.
    /// </summary>
    IEnumerator CatMove_UP(Transform _cat)
    {
        float moveTime = 0;
        while (moveTime <= 0.3f)
        {
            moveTime += Time.deltaTime;
            _cat.Translate(transform.up * 350 * Time.deltaTime);
            yield return 0;
        }
        while (moveTime >= 0.3f && moveTime <= 0.6f)
        {
            moveTime += Time.deltaTime;
            _cat.Translate(-transform.up * 350 * Time.deltaTime);
            yield return null;
        }
        StopCoroutine(CatMove_UP(_cat));
    }

}
