/*
 * Plays a coin animation while moving money. For a building slot from 0 to
 * DEFAULT_BUILDINGS_COUNT-1, it bursts ten coins toward the target and pays the building's
 * collected money to the player in ten steps. For an index at or above DEFAULT_BUILDINGS_COUNT, it
 * flies one coin and adds addMoney to the collection of building startIndex minus that count.
 * Either path destroys the GameObject at the end, so each instance plays one animation; a negative
 * startIndex starts nothing.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class GoldController : MonoBehaviour
{
    public Transform[] golds;
    private Transform startPos;
    private Transform endPos;
    private int startIndex;
    private Number addMoney;
    private int index;
    public void GoldUpAnim(Transform startPos, Transform endPos, int startIndex, Number addMoney = new Number())
    {
        this.startPos = startPos;
        this.endPos = endPos;
        this.startIndex = startIndex;
        this.addMoney = addMoney;
        if (startIndex < GameDefines.DEFAULT_BUILDINGS_COUNT && startIndex > -1)
        {
            StartCoroutine(StartMove());
        }
        if (startIndex >= GameDefines.DEFAULT_BUILDINGS_COUNT)
        {
            StartCoroutine(StartEmployeeMove());
        }

    }

    IEnumerator StartMove()
    {
        // golds must hold at least ten transforms; each coin starts at half scale and scatters up
        // to 100 units from the start.
        for (int i = 0; i < 10; i++)
        {
            golds[i].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            golds[i].transform.position = startPos.position;
            golds[i].transform.DOMove(startPos.position + new Vector3(Random.Range(-100, 100), Random.Range(-100, 100)), 0.5f);
        }

        yield return new WaitForSeconds(0.5f);
        // Each of the first nine steps pays half of what is still collected and halves the stored
        // amount, and the tenth pays the rest and sets it to zero. Starting from 1024, the
        // payments are 512, 256, 128, 64, 32, 16, 8, 4, 2 and then the last 2, for a total of
        // 1024.
        while (index < 10)
        {

         
            golds[index].transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
            golds[index].transform.DOMove(endPos.position, Random.Range(0.2f, 0.4f));

            Number money;
            if (index < 9)
            {
                money = SaveData.Instance.MoneyCollectionList[startIndex] - SaveData.Instance.MoneyCollectionList[startIndex] / 2f;
            }
            else
            {
                money = SaveData.Instance.MoneyCollectionList[startIndex];
            }
            SaveData.Instance.MoneyCollectionList[startIndex] = (index == 9) ? Number.Zero : SaveData.Instance.MoneyCollectionList[startIndex] / 2f;
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(money, OperationMode.Add);
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoneyCollection(Number.Zero, startIndex);
            index++;
            yield return new WaitForSeconds(0.03f);

        }
        yield return new WaitForSeconds(0.25f);
        GameObject.Destroy(this.gameObject);
    }

    IEnumerator StartEmployeeMove()
    {

        golds[0].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        golds[0].transform.position = startPos.position;
        // The coin grows to 0.8 over 1 s and then eases back to 0.5, but the move starts after 0.5
        // s, so it travels while still growing.
        golds[0].transform.DOScale(0.8f, 1f).OnComplete(delegate{ 
            golds[0].transform.DOScale(0.5f, 0.2f);
        
        });
     
        yield return new WaitForSeconds(0.5f);
        golds[0].transform.DOMove(endPos.position, 0.4f);
        yield return new WaitForSeconds(0.4f);
        // The collection is credited only after the 0.4 s flight, that is, when the coin reaches
        // the target.
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoneyCollection(addMoney, startIndex - GameDefines.DEFAULT_BUILDINGS_COUNT);
        yield return new WaitForSeconds(0.2f);
        GameObject.Destroy(this.gameObject);
    }

}
