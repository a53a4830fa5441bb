/*
 * Drives a shop list of employees. It rebuilds one item per employee level from a template and
 * fills in each item's picture, name, level and price. It picks a locked, affordable or
 * unaffordable look by comparing SaveData's Money and MaxEmployeeLevel with the price from
 * MainGameViewHandler.PurchasePrice. The purchase and ad buttons call OnClickPurchase and
 * OnClickAd, which change game state through MainGameViewHandler and then rebuild the whole list.
 * OnClickBack plays the exit tweens and then closes the view.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BuyViewHandler : UIHandler
{
    public UIBuyView View;

    public BuyViewHandler(UIBase component) : base(component)
    {
        View = component as UIBuyView;
        View.OnClickBack = OnClickBack;
    }

    public void OnClickBack()
    {
        AudioController._instance.PlayMusic(5);
        // All three tweens last 0.4 s, but only the panel's OnComplete closes the view, so the
        // view stays open until the slide-out finishes.
        View.Bg.DOColor(Color.clear, 0.4f);
        View.btn_Back.transform.DOLocalMoveY(-1600, 0.4f).SetEase(Ease.InBack);
        View.BuyPanel.DOLocalMoveY(2000, 0.4f).SetEase(Ease.InBack).OnComplete(() =>
        {
            View.Close();
        });
    }

    public void UpdateAllEmployeeInfo()
    {
        // Unity's Destroy takes effect at the end of the frame, so childCount stays fixed during
        // this loop. The new items instantiated below are added after the old ones until those
        // disappear.
        for (int i = 0; i < View.layoutForEmployeeItem.transform.childCount; i++)
        {
            Object.Destroy(View.layoutForEmployeeItem.transform.GetChild(i).gameObject);
        }

        // Builds one item for each index from 0 to DEFAULT_MAXLV - 1, and each item reads
        // EmployeeDatas at that index.
        for (int i = 0; i < GameDefines.DEFAULT_MAXLV; i++)
        {
            UpdateEmployeeInfo(i);
        }
    }

    private void UpdateEmployeeInfo(int index)
    {
        GameObject employee = Object.Instantiate(View.employeeItem, View.layoutForEmployeeItem);
        Debug.LogError(employee.name);
        Image Employee_Image = employee.transform.Find("Cat").GetComponent<Image>();
        // Pads the number to two digits: index 0 loads full01, index 8 loads full09 and index 9
        // loads full10. A negative index loads no sprite and leaves the template's image.
        if (index + 1 <= 9 && index + 1 > 0)
            Employee_Image.sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full0" + (index + 1));
        else if (index + 1 > 9)
            Employee_Image.sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + (index + 1));

        // These lookups depend on the template's child names, and the two price texts must be the
        // second child of their objects.
        Text CatLevel = employee.transform.Find("LevelText").GetComponent<Text>();
        Button Purchase_Btn = employee.transform.Find("Btn_Purchase").GetComponent<Button>();
        GameObject Lock = Purchase_Btn.transform.Find("Lock").gameObject;
        GameObject CanLevelUP = Purchase_Btn.transform.Find("CanLevelUP").gameObject;
        Text CanLevelUP_Text = CanLevelUP.transform.GetChild(1).GetComponent<Text>();
        GameObject NeedMoneyLevelUP = Purchase_Btn.transform.Find("NeedMoneyLevelUP").gameObject;
        Text NeedMoneyLevelUP_Text = NeedMoneyLevelUP.transform.GetChild(1).GetComponent<Text>();
        Text EmployeeName = employee.transform.Find("EmployeeName").GetComponent<Text>();
        var Btn_Ad = employee.transform.Find("Btn_Ad").GetComponent<Button>();
        List<Button> Btn_Ad_list = new List<Button>();
        Btn_Ad_list.Add(Btn_Ad);

        EmployeeData data = SaveData.Instance.EmployeeDatas[index];
        Number price = UIManager.Instance.GetHandler<MainGameViewHandler>().PurchasePrice(data);
        EmployeeName.text = data.Name[SaveData.Instance.Language];
        CatLevel.text = data.Level.ToString();
        Debug.LogError(SaveData.Instance.MaxEmployeeLevel);
        // A Level above MaxEmployeeLevel is hidden completely: black material, no level, price or
        // ad button, and the name replaced by ???.
        if (data.Level > SaveData.Instance.MaxEmployeeLevel)
        {
            //无法解锁
            Lock.SetActive(true);
            employee.transform.Find("Cat").GetComponent<Image>().material = Resources.Load<Material>("Materials/Black");
            CanLevelUP.SetActive(false);
            NeedMoneyLevelUP.SetActive(false);
            CatLevel.gameObject.SetActive(false);
            Btn_Ad.gameObject.SetActive(false);
            EmployeeName.text = "???";
        }
        else if (price > SaveData.Instance.Money)
        {
            // This item is too expensive. With MaxEmployeeLevel 10, a Level of 6 or lower still
            // shows its price and offers both purchase and ad, while a Level from 7 to 10 shows
            // only the lock.
            if (data.Level <= SaveData.Instance.MaxEmployeeLevel - 4)
            {
                employee.transform.Find("Cat").GetComponent<Image>().material = Resources.Load<Material>("Materials/None");
                Lock.SetActive(false);
                CanLevelUP.SetActive(false);
                NeedMoneyLevelUP.SetActive(true);
                NeedMoneyLevelUP_Text.text = price.ToString();
                // Listeners are added to freshly instantiated items, so rebuilding the list does
                // not stack them, and each lambda captures its own index.
                Purchase_Btn.onClick.AddListener(() =>
                {
                    OnClickPurchase(index);
                });
                Btn_Ad.onClick.AddListener(() =>
                {
                    OnClickAd(index);
                });
            }
            else
            {
                Lock.SetActive(true);
                employee.transform.Find("Cat").GetComponent<Image>().material = Resources.Load<Material>("Materials/None");
                CanLevelUP.SetActive(false);
                NeedMoneyLevelUP.SetActive(false);
                CatLevel.gameObject.SetActive(false);
                Btn_Ad.gameObject.SetActive(false);
            }
        }
        else
        {
            // This item is affordable, but this test uses the item's index, not its Level. With
            // MaxEmployeeLevel 10, indices 0 to 5 become purchasable and indices 6 and above stay
            // locked.
            if (index >= SaveData.Instance.MaxEmployeeLevel - 4)
            {
                Lock.SetActive(true);
                employee.transform.Find("Cat").GetComponent<Image>().material = Resources.Load<Material>("Materials/None");
                CanLevelUP.SetActive(false);
                NeedMoneyLevelUP.SetActive(false);
                CatLevel.gameObject.SetActive(false);
                Btn_Ad.gameObject.SetActive(false);
            }
            else
            {
                employee.transform.Find("Cat").GetComponent<Image>().material = Resources.Load<Material>("Materials/None");
                Lock.SetActive(false);
                CanLevelUP.SetActive(true);
                NeedMoneyLevelUP.SetActive(false);
                Btn_Ad.gameObject.SetActive(false);
                CanLevelUP_Text.text = price.ToString();
                Purchase_Btn.onClick.AddListener(() =>
                {
                    OnClickPurchase(index);
                });
            }
        }
    }

    public void OnClickPurchase(int index)
    {
        AudioController._instance.PlayMusic(5);
        // Rebuilding refreshes every item, since the money and prices that decide each item's
        // state may have changed.
        UIManager.Instance.GetHandler<MainGameViewHandler>().BuyEmployee(SaveData.Instance.EmployeeDatas[index]);
        this.UpdateAllEmployeeInfo();
    }

    public void OnClickAd(int index)
    {
        AudioController._instance.PlayMusic(5);
        // The callback runs only when ShowAD invokes it. If the grid is full, it shows a message
        // and creates nothing. Otherwise it creates the employee through CreateEmployee rather
        // than BuyEmployee, rebuilds the list and shows a message ending with the employee's
        // localized name.
        AdsManager.Instance.ShowAD(4, () =>
        {
            GameManager.Instance.i++;
            if (UIManager.Instance.GetHandler<MainGameViewHandler>().GridIsFull())
            {
                UIManager.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[21].CodeString[SaveData.Instance.Language]);
                return;
            }
            else
            {
                UIManager.Instance.GetHandler<MainGameViewHandler>().CreateEmployee(SaveData.Instance.EmployeeDatas[index]);
                UpdateAllEmployeeInfo();
                UIManager.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[31].CodeString[SaveData.Instance.Language] + SaveData.Instance.EmployeeDatas[index].Name[SaveData.Instance.Language]);
            }
        });

    }
}
