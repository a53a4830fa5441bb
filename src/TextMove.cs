/*
 * Drives one walking cat. While walking is on, it visits the waypoints in order at 20 units per
 * second, then snaps back to its start and repeats. Each 2D trigger it enters spawns a coin
 * animation worth "10 M" aimed at GoldPos. SetInitDate turns walking on and Close turns it off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextMove : MonoBehaviour
{
    bool Ismove = false;
    public List<Transform> MoveTransLis = new List<Transform>();

    int MoveIndex = 0;

    Vector3 DefaultPos;

    bool IsActive;

    GameObject GoldAnim;

    Transform GoldPos;

    void Start()
    {
        // Captured once at Start, so every reset returns the cat to where it stood then.
        DefaultPos = transform.position;
        GoldAnim = Resources.Load<GameObject>("Prefabs/UI/GoldItem");
    }

    void Update()
    {
        if (Ismove)
        {
            transform.position = Vector3.MoveTowards(transform.position, MoveTransLis[MoveIndex].position, 20 * Time.deltaTime);

            if (Vector3.Distance(transform.position, MoveTransLis[MoveIndex].position) < 0.1f)
            {
                // Within 0.1 units counts as reached; with 3 waypoints, index 3 wraps to 0 and the
                // position snaps back to the default.
                MoveIndex++;
                if (MoveIndex >= MoveTransLis.Count)
                {
                    transform.position = DefaultPos;
                    MoveIndex = 0;
                }
            }
        }
    }

    public void SetInitDate(List<Transform> _MoveTransLis, bool _Ismove, Transform _GoldPos)
    {
        MoveTransLis = _MoveTransLis;
        Ismove = _Ismove;
        GoldPos = _GoldPos;
    }

    public void Close()
    {
        if (Ismove)
        {
            transform.position = DefaultPos;
            MoveIndex = 0;
            Ismove = false;
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject gold = Instantiate(GoldAnim, transform.parent);
        gold.GetComponent<GoldController>().GoldUpAnim(transform, GoldPos, 0, new Number("10 M"));
    }
}
