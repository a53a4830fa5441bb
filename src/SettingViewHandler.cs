/*
 * Runs the settings panel. The constructor binds twelve view callbacks, and the handlers toggle
 * sub-panels, switch to other views, open external pages and flip the sound and shake settings.
 * Sound state lives in SaveData.Instance.MuteBgm and shake in GameManager.Instance.boolShake.
 * UpdateSettingInfo re-renders the mute icon and the buff list from SaveData, and
 * OfficeViewHandler also calls it after a rewarded ad.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SettingViewHandler : UIHandler
{
    public UISettingView View;

    public SettingViewHandler(UIBase component) : base(component)
    {
        View = (UISettingView)component;
        View.OnClickBack = OnClickBack;
        View.OnClickBack1 = OnClickBack1;
        View.OnClickAchievement = OnClickAchievement;
        View.OnClickArchives = OnClickArchives;
        View.OnClickTask = OnClickTask;
        View.OnClickSound = OnClickSound;
        View.OnClickGoWeiBo = OnClickGoWeiBo;
        View.OnClickShake = OnClickShake;
        View.OnClickHelp = OnClickHelp;
        View.OnClickCloseHelp = OnClickCloseHelp;
        View.OnClickPrivacy = OnClickPrivacy;
        View.OnClickDeal = OnClickDeal;
    }

    public void OnClickPrivacy()
    {
        Application.OpenURL("https://privacy.example/");
    }
    public void OnClickDeal()
    {
        Application.OpenURL("https://docs.example/terms");
    }

    public void OnClickHelp()
    {
        View.helpPanel.SetActive(true);
    }

    public void OnClickCloseHelp()
    {
        View.helpPanel.SetActive(false);

    }

    /// <summary>
    /// CloseShake is shown exactly when boolShake becomes true and hidden when it becomes false.
    /// Unlike most handlers here, this one plays no click sound.
    /// </summary>
    public void OnClickShake()
    {
        if (GameManager.Instance.boolShake == true)
        {
            View.CloseShake.SetActive(false);
            GameManager.Instance.boolShake = false;
        }
        else
        {
            View.CloseShake.SetActive(true);
            GameManager.Instance.boolShake = true;
        }
    }

    public void OnClickGoWeiBo()
    {
        Application.OpenURL("https://social.example/studio-team");
    }

    public void OnClickBack1()
    {
        View.panelRead.SetActive(false);
    }

    /// <summary>
    /// Animates the background, back button, settings panel and buff panel out over 0.4 s;
    /// View.Close runs from both panel tweens' completion callbacks.
    /// </summary>
    private void OnClickBack()
    {
        AudioController._instance.PlayMusic(5);
        View.Bg.DOColor(Color.clear, 0.4f);
        View.btn_Back.transform.DOLocalMoveY(-1600, 0.4f).SetEase(Ease.OutBack);
        View.SettingPanel.DOLocalMoveY(2000, 0.4f).SetEase(Ease.OutBack)
            .OnComplete(delegate
            {
                View.Close();
            });
        View.BuffPanel.DOLocalMoveY(2000, 0.4f).SetEase(Ease.OutBack)
            .OnComplete(delegate
            {
                View.Close();
            });
    }

    private void OnClickAchievement()
    {
        View.panelRead.SetActive(true);
    }

    private void OnClickArchives()
    {
        AudioController._instance.PlayMusic(5);
        // The archives button switches to OtherAppView, the panel holding the redeem code and
        // outside links.
        View.ChangeUI("OtherAppView", false);
    }

    private void OnClickTask()
    {
        AudioController._instance.PlayMusic(5);
        // TaskView is refreshed right after the switch so it reflects current task progress.
        View.ChangeUI("TaskView", false);
        UIManager.Instance.GetHandler<TaskViewHandler>().UpdateAllTask();
    }

    /// <summary>
    /// Mute is applied in three places that must stay in step: AudioController's music, the
    /// AudioSource on View.obj and its AudioManagerBg. Each branch first flips the saved flag and
    /// the mute icon.
    /// </summary>
    private void OnClickSound()
    {
        AudioController._instance.PlayMusic(5);
        if (SaveData.Instance.MuteBgm)
        {
            SaveData.Instance.MuteBgm = false;
            View.SoundMute.SetActive(false);
            AudioController._instance.OpenMusic();
            View.obj.GetComponent<AudioSource>().Play();
            View.obj.GetComponent<AudioManagerBg>().OpenMusic();
        }
        else
        {
            SaveData.Instance.MuteBgm = true;
            View.SoundMute.SetActive(true);
            AudioController._instance.PauseMusic();
            View.obj.GetComponent<AudioSource>().Pause();
            View.obj.GetComponent<AudioManagerBg>().PauseMusic();
        }
    }

    public void UpdateSettingInfo()
    {
        if (SaveData.Instance.MuteBgm)
        {
            View.SoundMute.SetActive(true);
        }
        else
        {
            View.SoundMute.SetActive(false);
        }
        // Buff
        for (int i = 0; i < View.grid_Buff.transform.childCount; i++)
        {
            // Object.Destroy takes effect at the end of the frame, so old rows still exist in the
            // grid while the new rows are added after them.
            Object.Destroy(View.grid_Buff.transform.GetChild(i).gameObject);
        }
        // GetBuffList[i] and DataManager.BuffDatas[i] are paired by index; one text row is added
        // per true flag, in SaveData.Instance.Language.
        for (int i = 0; i < SaveData.Instance.GetBuffList.Count; i++)
        {
            if (SaveData.Instance.GetBuffList[i])
            {
                var bufftext = Object.Instantiate(View.text_Buff, View.grid_Buff.transform);
                BuffData data = DataManager.BuffDatas[i];

                bufftext.GetComponent<Text>().text = data.Description[SaveData.Instance.Language];
            }
        }
    }
}
