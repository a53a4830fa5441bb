/*
 * Builds and drives a four-row daily-task list. The constructor wires the back button, sizes the
 * list container and fills it. UpdateAllTask clears the container and rebuilds one row per task
 * from DataManager.TaskDatas and the progress and claim flags in SaveData. Each claim sets the
 * task's flag, pays coins through MainGameViewHandler and rebuilds the list, so a row's buttons
 * always match its saved flag.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Newtonsoft.Json;

public class TaskViewHandler : UIHandler
{
    public UITaskView View;
    public TaskViewHandler(UIBase component) : base(component)
    {
        View = (UITaskView)component;
        View.OnClickBack = OnClickBack;
        // Fixes the list container's height at 980 units before the first fill.
        View.layoutForTask.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 980);
        UpdateAllTask();
    }
    void OnClickGetReward(int index)
    {
        AudioController._instance.PlayMusic(5);
        SaveData.Instance.GetTaskRewardList[index] = true;
        // Plain claim pays Reward × MaxEmployeeLevel, so a Reward of 100 at level 3 pays 300
        // coins.
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(DataManager.TaskDatas[index].Reward * SaveData.Instance.MaxEmployeeLevel, OperationMode.Add);
        UpdateAllTask();
    }
    void OnClickAdGetReward(int index)
    {
        // Nothing changes until the ad callback runs. The callback then pays five times the plain
        // amount, so the same task pays 1500 coins.
        AdsManager.Instance.ShowAD(7, () =>
        {
            AudioController._instance.PlayMusic(5);
            SaveData.Instance.GetTaskRewardList[index] = true;
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(DataManager.TaskDatas[index].Reward * 5 * SaveData.Instance.MaxEmployeeLevel, OperationMode.Add);
            UpdateAllTask();
        });

    }
    void OnClickBack()
    {
        AudioController._instance.PlayMusic(5);
        View.Bg.DOColor(Color.clear, 0.4f);
        View.btn_Back.transform.DOLocalMoveY(-1600, 0.4f).SetEase(Ease.InBack);
        // The view is closed only when the panel tween completes, so the slide-out animation
        // finishes first.
        View.TaskPanel.DOLocalMoveY(2000, 0.4f).SetEase(Ease.InBack).OnComplete(() =>
        {
            View.Close();
        });
    }
    public void UpdateAllTask()
    {
        // Object.Destroy takes effect at the end of the frame, so childCount stays the same during
        // this loop and every old row is removed.
        for (int i = 0; i < View.layoutForTask.transform.childCount; i++)
        {
            Object.Destroy(View.layoutForTask.transform.GetChild(i).gameObject);
        }
        // Rows are always built for indexes 0 to 3, so TaskDatas, TaskList and GetTaskRewardList
        // need at least four entries.
        for (int i = 0; i < GameDefines.DEFAULT_TASK_COUNT; i++)
        {
            UpdateTask(i);
        }
    }
    /// <summary>
    /// Finds the row's parts by child position, so these indexes must match the TaskItem prefab's
    /// layout. It then sets the row from the saved progress and claim flag.
    /// </summary>
    void UpdateTask(int index)
    {
        GameObject go = Object.Instantiate(View.TaskItem, View.layoutForTask);
        Text taskdes = go.transform.GetChild(1).GetComponent<Text>();
        Button btn_GetR = go.transform.GetChild(2).GetComponent<Button>();
        Button getAdReward = go.transform.GetChild(5).GetComponent<Button>();
        Slider slider = go.transform.GetChild(3).GetComponent<Slider>();
        GameObject gotwoTab = go.transform.GetChild(4).gameObject;
        Text progress = slider.transform.GetChild(2).GetComponent<Text>();
        Text progressText = slider.transform.GetChild(3).GetComponent<Text>();
        GameObject btngetRewoardBG = btn_GetR.transform.GetChild(0).gameObject;
        GameObject getGO = btn_GetR.transform.GetChild(1).gameObject;
        GameObject finished = btn_GetR.transform.GetChild(2).gameObject;
        TaskData data = DataManager.TaskDatas[index];

        taskdes.text = data.TaskDes[SaveData.Instance.Language];

        // A task counts as finished only when its progress equals Num exactly.
        if (data.Num == SaveData.Instance.TaskList[index])
        {
            progress.gameObject.SetActive(false);
            slider.value = 1;
            if (SaveData.Instance.GetTaskRewardList[index])
            {
                btn_GetR.interactable = false;
                getAdReward.interactable = false;
                btngetRewoardBG.SetActive(false);
                finished.SetActive(false);
            }
            else
            {
                gotwoTab.gameObject.SetActive(false);
                getGO.SetActive(false);
                finished.SetActive(false);
                // The lambdas capture the index parameter, and each call has its own, so every row
                // pays its own task.
                btn_GetR.onClick.AddListener(delegate
                {
                    OnClickGetReward(index);
                });
                getAdReward.onClick.AddListener(delegate
                {
                    OnClickAdGetReward(index);
                });
                btngetRewoardBG.transform.GetChild(0).GetComponent<Text>().text = data.Reward.ToString();
            }
        }
        else
        {
            progressText.gameObject.SetActive(false);
            progress.text = SaveData.Instance.TaskList[index] + "/" + data.Num;
            // The fill is the saved progress divided by Num, so 3 of 10 gives 0.3 and shows
            // "3/10".
            slider.value = (float)SaveData.Instance.TaskList[index] / (float)data.Num;
            btn_GetR.interactable = false;
            getAdReward.interactable = false;
            gotwoTab.gameObject.SetActive(false);
            btngetRewoardBG.SetActive(false);
            getGO.SetActive(false);
            finished.transform.GetChild(0).GetComponent<Text>().text = data.Reward.ToString();
        }
    }
}
