/*
 * Plays an entrance animation for the settings screen each time it is enabled, and passes its
 * twelve button clicks to the matching OrderCallback fields. OnEnable restarts four 0.4-second
 * tweens: the background fades in, both panels drop in from above with an overshoot, and the back
 * button rises from below. Start wires each button once to a method that only calls its callback.
 * What a click does is therefore decided by whatever fills those fields.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面脚本
/// </summary>
public class UISettingView : UIBase
{
    public OrderCallback OnClickBack;
    public OrderCallback OnClickBack1;
    public OrderCallback OnClickAchievement;
    public OrderCallback OnClickArchives;
    public OrderCallback OnClickTask;
    public OrderCallback OnClickSound;
    public OrderCallback OnClickGoWeiBo;
    public OrderCallback OnClickShake;
    public OrderCallback OnClickHelp;
    public OrderCallback OnClickCloseHelp;
    public OrderCallback OnClickPrivacy;
    public OrderCallback OnClickDeal;

    public Image Bg;
    public Transform SettingPanel;
    public Transform BuffPanel;
    public Button btn_Back;
    public Button btn_Back1;
    public Button btn_Achievement;
    public Button btn_Archives;
    public Button btn_Task;
    public Button btn_Sound;
    public Button btn_GoWeiBo;
    public Button btn_Shake;
    public Button btn_Help;
    public Button btn_CloseHelp;
    public Button btn_Privacy;
    public Button btn_Deal;

    public GameObject helpPanel;
    public GameObject CloseShake;
    public GameObject panelRead;
    public GameObject SoundMute;
    public GameObject obj;//背景音乐（AudioSource + AudioManagerBg）
    public GameObject grid_Buff;
    public GameObject text_Buff;
    public GameObject Task_Message;
    public Text txt_ad;

    public void OnEnable()
    {
        // Forcing the start to Color.clear makes the fade replay from transparent on every enable,
        // rather than starting from the white left by the previous one.
        Bg.DOColor(Color.white, 0.4f).ChangeStartValue(Color.clear);
        // The start value must be a Vector3, because this tween holds vectors, and only its y is
        // used. The panel falls from 2000 and OutBack carries it a little below 0 before it
        // settles at 0.
        SettingPanel.DOLocalMoveY(0, 0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0, 2000, 0));
        BuffPanel.DOLocalMoveY(0, 0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0, 2000, 0));
        btn_Back.transform.DOLocalMoveY(-720, 0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0, -1600, 0));
    }

    public void Start()
    {
        // Listeners are added in Start, which Unity runs once per component. Disabling and
        // re-enabling the panel therefore adds no duplicate handlers.
        btn_Back.onClick.AddListener(Back);
        btn_Back1.onClick.AddListener(Back1);
        btn_Achievement.onClick.AddListener(Achievement);
        btn_Archives.onClick.AddListener(Archives);
        btn_Task.onClick.AddListener(Task);
        btn_Sound.onClick.AddListener(Sound);
        btn_GoWeiBo.onClick.AddListener(GoWeiBo);
        btn_Shake.onClick.AddListener(Shake);
        btn_Help.onClick.AddListener(Help);
        btn_CloseHelp.onClick.AddListener(CloseHelp);
        btn_Privacy.onClick.AddListener(Privacy);
        btn_Deal.onClick.AddListener(Deal);
    }

    public void Back()
    {
        // Every handler only invokes its field, so a field left unassigned throws a
        // NullReferenceException when its button is clicked.
        OnClickBack();
    }

    public void Back1()
    {
        OnClickBack1();
    }

    public void Achievement()
    {
        OnClickAchievement();
    }

    public void Archives()
    {
        OnClickArchives();
    }

    public void Task()
    {
        OnClickTask();
    }

    public void Sound()
    {
        OnClickSound();
    }

    public void GoWeiBo()
    {
        OnClickGoWeiBo();
    }

    public void Shake()
    {
        OnClickShake();
    }

    public void Help()
    {
        OnClickHelp();
    }

    public void CloseHelp()
    {
        OnClickCloseHelp();
    }

    public void Privacy()
    {
        OnClickPrivacy();
    }

    public void Deal()
    {
        OnClickDeal();
    }
}
