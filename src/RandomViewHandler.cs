/*
 * Handles the random reward popup, offering a free claim or an ad-backed claim. Each claim pays a
 * multiple of the Reward of the EmployeeDatas entry at MaxEmployeeLevel through
 * MainGameViewHandler.UpdateMoney, then hides the view.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomViewHandler : UIHandler
{
    public UIRandomView View;

    public RandomViewHandler(UIBase compoent) : base(compoent)
    {
        View = compoent as UIRandomView;
        View.OnClickAd = OnClickAd;
        View.OnClickRecive = OnClickRecive;
    }

    private void Awake()
    {
        
    }

    private void Start()
    {

    }

    public void OnClickBack()
    {
        AudioController._instance.PlayMusic(5);
        View.gameObject.SetActive(false);
    }

    /// <summary>
    /// The ad path pays only inside the ad callback: 36660 × Reward when View.i is 0 to 4,
    /// otherwise 3660 × Reward.
    /// </summary>
    public void OnClickAd()
    {
        AudioController._instance.PlayMusic(5);
        AdsManager.Instance.ShowAD(4, () => {
            GameManager.Instance.i++;
            if(View.i >= 0 && View.i < 5)
            {
                UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 36660f, OperationMode.Add);
            }
            else
            {
                UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 3660f, OperationMode.Add);
            }
            OnClickBack();
        });
    }

    public void OnClickRecive()
    {
        AudioController._instance.PlayMusic(5);
        // Free path: View.i in 0 to 4 adds 3660 × Reward, and any other value subtracts the same
        // amount.
        if (View.i >= 0 && View.i < 5)
        {
            UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 3660f, OperationMode.Add);
        }
        else
        {
            UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 3660f, OperationMode.Subtract);
        }
        OnClickBack();
    }

    void Update()
    {
        
    }
}
