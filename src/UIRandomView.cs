/*
 * Random-event panel: each time it is enabled it draws a new i, and its two buttons pass their
 * clicks to the OnClickAd and OnClickRecive callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 随机事件界面脚本
/// </summary>
public class UIRandomView : UIBase
{
    public OrderCallback OnClickAd;
    public OrderCallback OnClickRecive;
    public Button btn_Ad;
    public Button btn_Recive;
    public int i;//随机结果，0-4为好运

    public void OnEnable()
    {
        // The integer Random.Range leaves out its upper bound, so i is 0 to 9 and is drawn again
        // on every enable.
        i = Random.Range(0, 10);
    }

    public void Start()
    {
        btn_Ad.onClick.AddListener(Ad);
        btn_Recive.onClick.AddListener(Recive);
    }

    public void Ad()
    {
        OnClickAd();
    }

    public void Recive()
    {
        OnClickRecive();
    }
}
