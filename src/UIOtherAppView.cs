/*
 * Shows a panel of buttons and forwards each button's click to its own public callback, set by the
 * owner of the view, including a close button for a hint object. Enabling replays the same
 * fade-and-slide entry as the other views, with the back button ending at y -817.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIOtherAppView : UIBase
{
    public OrderCallback OnClickBack;
    public OrderCallback OnClickConversion;
    public OrderCallback OnClickWeiBo;
    public OrderCallback OnClickTieBa;
    public OrderCallback OnClickWeiXin;
    public OrderCallback OnClickClose;


    public Image Bg;
    public Transform appPanel;
    public Button btn_Back;
    public Button btn_Conversion;
    public Button btn_Weibo;
    public Button btn_Tieba;
    public Button btn_Weixin;
    public Button btn_Close;
    public GameObject hint;

    public void OnEnable()
    {
        Bg.DOColor(Color.white, 0.4f).ChangeStartValue(Color.clear);
        appPanel.transform.DOLocalMoveY(0, 0.4f).ChangeStartValue(new Vector3(0, 2000, 0)).SetEase(Ease.OutBack);
        btn_Back.transform.DOLocalMoveY(-817, 0.4f).ChangeStartValue(new Vector3(0, -1600, 0)).SetEase(Ease.OutBack);
    }
    /// <summary>
    /// Start runs once per object, so each button gets a single listener even if the view is
    /// enabled many times.
    /// </summary>
    void Start()
    {
        btn_Back.onClick.AddListener(Back);
        btn_Conversion.onClick.AddListener(Conversion);
        btn_Weibo.onClick.AddListener(WeiBo);
        btn_Tieba.onClick.AddListener(TieBa);
        btn_Weixin.onClick.AddListener(WeiXin);
        btn_Close.onClick.AddListener(CloseHint);
    }
    /// <summary>
    /// Only invokes OnClickClose; this class never hides the hint object itself.
    /// </summary>
    public void CloseHint()
    {
        OnClickClose.Invoke();
    }


    public void Back()
    {
        OnClickBack.Invoke();
    }

    public void Conversion()
    {
        OnClickConversion.Invoke();
    }

    public void WeiBo()
    {
        OnClickWeiBo.Invoke();
    }

    public void TieBa()
    {
        OnClickTieBa.Invoke();
    }

    public void WeiXin()
    {
        OnClickWeiXin.Invoke();
    }


    void Update()
    {
        
    }
}
