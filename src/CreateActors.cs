/*
 * Spawns tourist figures on the map during the Ona celebration state. On the first Update that
 * sees Ona, it creates one person at once and schedules six more, then waits for the state to
 * return to Ready before it can fire again. ActorReadyState is the latch: Start clears it when the
 * game begins in Ona, so no burst runs until Ready has been seen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateActors : MonoBehaviour
{
    private MapViewHandler mapViewHandler;
    private bool ActorReadyState = true;
    void Start()
    {
        mapViewHandler = MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>();

        if (SaveData.Instance.CurrentCelebrationType == CelebrationType.Ona)
        {

            ActorReadyState = false;
        }
    }

    void Update()
    {
        if (SaveData.Instance.CurrentCelebrationType == CelebrationType.Ona && ActorReadyState )
        {
            ActorReadyState = false;
            PeopleComing();

            // Random.Range with ints excludes the upper bound, so each delay is 1 or 2 seconds.
            Invoke("PeopleComing", Random.Range(1, 3));
            Invoke("PeopleComing", Random.Range(1, 3));

            Invoke("PeopleComing", Random.Range(1, 3));

            Invoke("PeopleComing", Random.Range(1, 3));

            Invoke("PeopleComing", Random.Range(1, 3));
            Invoke("PeopleComing", Random.Range(1, 3));

        }
        else
        {
            if (SaveData.Instance.CurrentCelebrationType == CelebrationType.Ready && !ActorReadyState)
            {

                ActorReadyState = true;
            }
        }
    }

    public void PeopleComing()
    {
        // Picks prefab UI_People1 to UI_People4, since the int upper bound 5 is exclusive, and
        // sends the figure toward map position 9.
        int i = Random.Range(1, 5);
        GameObject person = Instantiate(Resources.Load("Prefabs/ui/UI_People" + i)) as GameObject;
        person.transform.SetParent(mapViewHandler.View.Create_Point);
        person.GetComponent<TouristsController>().currentTarget = mapViewHandler.View.mapPosArray[9].transform;
    }

}
