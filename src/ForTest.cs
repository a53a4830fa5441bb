/*
 * Two test button callbacks: the first adds 30000 money on the main game view and 10 hearts on the
 * map view, and the second subtracts the same amounts through the same handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForTest : MonoBehaviour
{
    public void OnButtonClick()
    {
        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(new Number("30000"), OperationMode.Add, -1);
        UIManager.Instance.GetHandler<MapViewHandler>().UpdateHeart(new Number("10"), OperationMode.Add);
    }

    public void OnButtonClick2()
    {
        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(new Number("30000"), OperationMode.Subtract, -1);
        UIManager.Instance.GetHandler<MapViewHandler>().UpdateHeart(new Number("10"), OperationMode.Subtract);
    }
}
