/*
 * Backs the extra panel with a redeem-code field and outside links. The constructor wires the
 * back, close, redeem and three link buttons. Redeeming checks a PlayerPrefs flag through
 * CanClaimConversion. Only when the code is unclaimed and the input matches a fixed code does it
 * add 1,000,000 money, store the flag as 1 and show the hint. Each link button plays the click
 * sound and opens an external URL.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OtherAppViewHandler : UIHandler
{
    public UIOtherAppView View;
    private bool conversion;
    public object Destroy { get; private set; }

    public OtherAppViewHandler(UIBase component) : base(component)
    {
        View = (UIOtherAppView)component;
        View.OnClickBack = OnClickBack;
        View.OnClickConversion = OnClickConversion;
        View.OnClickWeiBo = OnClickWeiBo;
        View.OnClickTieBa = OnClickTieBa;
        View.OnClickWeiXin = OnClickWeiXin;
        View.OnClickClose = OnClickClose;
    }

    public void OnClickBack()
    {
        AudioController._instance.PlayMusic(5);
        View.Bg.DOColor(Color.clear, 0.4f);
        View.btn_Back.transform.DOLocalMoveY(-1600, 0.4f).SetEase(Ease.OutBack);
        View.appPanel.DOLocalMoveY(2000, 0.4f).SetEase(Ease.OutBack)
            .OnComplete(delegate
            {
                View.Close();
            });
    }

    /// <summary>
    /// Maps the stored flag to the conversion field: 1 means claimed (false) and 0 means available
    /// (true). Any other value keeps the field's previous value, and the result is also returned.
    /// </summary>
    public bool CanClaimConversion(int claimed)
    {
        if (claimed == 1)
        {
            conversion = false;
        }
        else if (claimed == 0)
        {
            conversion = true;
        }
        return conversion;
    }

    public void OnClickClose()
    {
        AudioController._instance.PlayMusic(5);
        View.hint.SetActive(false);
    }
    public void UpdateOther()
    {
    }

    public void OnClickConversion()
    {
        AudioController._instance.PlayMusic(5);
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install counts as unclaimed.
        CanClaimConversion(PlayerPrefs.GetInt("conversion"));
        if (conversion)
        {
            // The code is read from appPanel's second child; a wrong code does nothing, with no
            // message.
            if(View.appPanel.GetChild(1).GetComponent<InputField>().text == "666")           
                {
                UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(new Number("1000000"), OperationMode.Add);
                PlayerPrefs.SetInt("conversion", 1);
                View.hint.SetActive(true);
            }
        }
        else
        {
            Debug.Log("无效兑换码");
        }

    }

    /// <summary>
    /// Coroutine that hides the hint one second after it starts.
    /// </summary>
    IEnumerator CloseHint()
    {
        // 代码会在这里暂停，直到等待指定的时间
        yield return new WaitForSeconds(1f);
        // 在等待结束后继续执行代码
        View.hint.SetActive(false);

    }

    public void OnClickWeiBo()
    {
        AudioController._instance.PlayMusic(5);
        Application.OpenURL("https://social.example/studio");
    }

    public void OnClickTieBa()
    {
        AudioController._instance.PlayMusic(5);
        Application.OpenURL("https://forum.example/studio");
    }

    public void OnClickWeiXin()
    {
        AudioController._instance.PlayMusic(5);
        Application.OpenURL("weixin://");
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
