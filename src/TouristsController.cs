/*
 * Moves a tourist around map points. It heads for currentTarget, and once within 5 units it waits
 * a random 0 to 2 seconds, then picks a random neighbour listed for that point in the view's
 * mapPosDict. Each target must be a key there with at least one neighbour.
 */
using System;
using UnityEngine;

public class TouristsController : MonoBehaviour
{
    public Transform currentTarget;

    private Transform[] targetPos;

    private MapViewHandler mapViewHandler;

    private float timer;

    void Start()
    {
        mapViewHandler = MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>();
        mapViewHandler.View.mapPosDict.TryGetValue(currentTarget, out targetPos);
        timer = UnityEngine.Random.Range(0f, 2);
    }

    void Update()
    {
        if (Vector3.Distance(transform.position, currentTarget.position) < 5f)
        {
            if(timer <= 0f)
            {
            currentTarget = targetPos[UnityEngine.Random.Range(0, targetPos.Length)];
            mapViewHandler.View.mapPosDict.TryGetValue(currentTarget, out targetPos);
            timer = UnityEngine.Random.Range(0f, 2);
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
        else
        {
            // Moves one world unit per frame, whatever the frame time.
            transform.Translate((currentTarget.position - transform.position).normalized, Space.World);
        }
    }
}
