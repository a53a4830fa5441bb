/*
 * Plays a short dialogue for the newest employee. ShowStory opens StoryView, hides the options,
 * takes the speaker names and portraits from SaveData and restarts at step 0. Each panel click
 * advances StoryStep until the last line, and UpdateStory renders the current line, alternating
 * speakers by step parity and showing one or two option buttons on the final line. Either option
 * closes the view with a 0.4 s tween. StoryStep, newEmployeeName and userName are shared across
 * these calls.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StoryViewHandler : UIHandler
{
    public UIStoryView View;
    int StoryStep;
    string newEmployeeName;
    string userName;

    public StoryViewHandler(UIBase component) : base(component)
    {
        View = (UIStoryView)component;
        View.OnClickOptionA = OnClickOptionA;
        View.OnClickOptionB = OnClickOptionB;
        View.OnClickPanel = OnClickPanel;
        // The names are still null here, so the speaker label reads only the colon until ShowStory
        // sets them.
        UpdateStory();
    }

    /// <summary>
    /// Both options only close the view; neither choice changes any state here.
    /// </summary>
    public void OnClickOptionA()
    {
        OnClose();
    }

    private void OnClickOptionB()
    {
        OnClose();
    }

    private void OnClickPanel()
    {
        UnityEngine.Debug.Log("Clicked Panel");
        // Stops at the last line index, so further clicks re-render the last line without
        // advancing.
        if (StoryStep < SaveData.Instance.StoryDatas[SaveData.Instance.StoryIdx].Lines.Length - 1)
            StoryStep++;
        UpdateStory();
    }

    private void OnClose()
    {
        AudioController._instance.PlayMusic(5);
        View.Bg.DOColor(Color.clear, 0.4f);
        View.StoryPanel.DOLocalMoveY(2000, 0.4f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            View.Close();
        });
    }

    public void UpdateStory()
    {
        // Even steps are the employee's and odd steps the player's: step 0 is the employee, step 1
        // the player.
        if (StoryStep % 2 == 0)
        {
            View.Img_EmployeeRng.gameObject.SetActive(true);
            View.Img_PlayerRng.gameObject.SetActive(false);
            View.Speaker.GetComponent<Text>().text = newEmployeeName + "：";
        }
        else
        {
            View.Img_EmployeeRng.gameObject.SetActive(false);
            View.Img_PlayerRng.gameObject.SetActive(true);
            View.Speaker.GetComponent<Text>().text = userName + "：";
        }

        // Any exception while reading lines or options, such as an out-of-range index, is
        // swallowed, and whatever was already set stays on screen.
        try
        {
            // 翻到最后一句时
            View.Line.text = SaveData.Instance.StoryDatas[SaveData.Instance.StoryIdx].Lines[StoryStep][SaveData.Instance.Language];
            if (StoryStep == SaveData.Instance.StoryDatas[SaveData.Instance.StoryIdx].Lines.Length - 1)
            {
                // With two or more options, both buttons show options 0 and 1; otherwise only
                // button A shows, with option 0.
                if (SaveData.Instance.StoryDatas[SaveData.Instance.StoryIdx].Options.Length > 1)
                {
                    View.btn_OptionA.gameObject.SetActive(true);
                    View.btn_OptionB.gameObject.SetActive(true);
                    View.text_OptionA.text = SaveData.Instance.StoryDatas[SaveData.Instance.StoryIdx].Options[0][SaveData.Instance.Language];
                    View.text_OptionB.text = SaveData.Instance.StoryDatas[SaveData.Instance.StoryIdx].Options[1][SaveData.Instance.Language];
                }
                else
                {
                    View.btn_OptionA.gameObject.SetActive(true);
                    View.text_OptionA.text = SaveData.Instance.StoryDatas[SaveData.Instance.StoryIdx].Options[0][SaveData.Instance.Language];
                }
            }
        }
        catch (System.Exception)
        {
        }
    }
    public void ShowStory()
    {
        UIManager.Instance.ShowUI("StoryView");
        View.btn_OptionA.gameObject.SetActive(false);
        View.btn_OptionB.gameObject.SetActive(false);
        // EmployeeDatas is read at MaxEmployeeLevel - 1, so this needs MaxEmployeeLevel of at
        // least 1. The sprite branches pad levels 1 to 9 with a zero (full03) and use 10 up to
        // DEFAULT_MAXLV as is.
        int MaxEmployeeLv = SaveData.Instance.MaxEmployeeLevel;
        newEmployeeName = SaveData.Instance.EmployeeDatas[MaxEmployeeLv - 1].Name[SaveData.Instance.Language];
        userName = SaveData.Instance.playerInfo.title;
        if (MaxEmployeeLv > 0 && MaxEmployeeLv <= 9)
        {
            View.Img_EmployeePic.GetComponent<Image>().sprite = (Resources.Load("Sprites/fullcharacter/full0" + MaxEmployeeLv, typeof(Sprite)) as Sprite);
        }
        else if (MaxEmployeeLv <= GameDefines.DEFAULT_MAXLV && MaxEmployeeLv > 9)
        {
            View.Img_EmployeePic.GetComponent<Image>().sprite = (Resources.Load("Sprites/fullcharacter/full" + MaxEmployeeLv, typeof(Sprite)) as Sprite);
        }
        // The player portrait is chosen by appending the saved photo number to a fixed path
        // prefix.
        View.Img_PlayerPic.GetComponent<Image>().sprite = (Resources.Load("Sprites/CatProfilePhoto/图层 " + SaveData.Instance.playerInfo.photo, typeof(Sprite)) as Sprite);
        // The reset comes after the view is shown and the options are hidden, so every showing
        // starts from the first line.
        StoryStep = 0;
        UpdateStory();
    }
}
