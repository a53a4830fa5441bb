/*
 * Drives the office panel where five buildings are upgraded. The constructor wires the view's
 * button callbacks, stores the five level-up buttons in slot order and immediately renders all
 * five building cards from SaveData. UpdateOfficeInfo reads one building's level, seat count and
 * employees, then sets its labels, seat circles and employee sprites, and picks which of three
 * purchase states the button shows. A level-up click goes through OnClickLevelUP, which changes
 * SaveData, charges the price through MainGameViewHandler, re-renders this panel and pushes
 * refreshes to the main game and map handlers. Card i, button i and SaveData.Instance.Buildings[i]
 * must stay aligned.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OfficeViewHandler : UIHandler
{
    public UIOfficeView View;
    /// <summary>
    /// Level-up buttons indexed 0 to 4, matching the building cards and
    /// SaveData.Instance.Buildings; UpdateOfficeInfo sets their interactable state by that index.
    /// </summary>
    private List<Button> buttons;
    private GameObject employeeItem;
    public EmployeeContainer Container;
    /// <summary>
    /// Counts upgrades that reached level 3 or more. It lives only in this handler instance, and
    /// each such upgrade adds 600 times the new count to SpeedBuildTime: 600, then 1200, then 1800.
    /// </summary>
    private int levelUpCount = 0;

    public OfficeViewHandler(UIBase component) : base(component)
    {
        // Callbacks are assigned with =, so this handler replaces whatever callbacks the view held
        // before.
        View = (UIOfficeView)component;
        View.OnClickBack = OnClickBack;
        View.OnClickLevelUP_01 = OnClickLevelUP_01;
        View.OnClickLevelUP_02 = OnClickLevelUP_02;
        View.OnClickLevelUP_03 = OnClickLevelUP_03;
        View.OnClickLevelUP_04 = OnClickLevelUP_04;
        View.OnClickLevelUP_05 = OnClickLevelUP_05;
        View.OnClickAd = OnClickAd;
        // Order matters: list position i must be the button of building index i, because
        // UpdateOfficeInfo enables and disables buttons by index.
        buttons = new List<Button>(5);
        buttons.Add(View.btn_BuildingLevelUP_01);
        buttons.Add(View.btn_BuildingLevelUP_02);
        buttons.Add(View.btn_BuildingLevelUP_03);
        buttons.Add(View.btn_BuildingLevelUP_04);
        buttons.Add(View.btn_BuildingLevelUP_05);
        employeeItem = Resources.Load<GameObject>("Prefabs/UI/EmployeeSprite");
        // Renders all cards once at construction, so the panel reflects the current save from the
        // start.
        this.UpdateAllOfficeInfo();
    }

    /// <summary>
    /// Plays the click sound and requests ad 8. Only when the ad callback runs does it increment
    /// GameManager.Instance.i, cut SpeedBuildTime by 600, show the time label and refresh the
    /// settings view.
    /// </summary>
    public void OnClickAd()
    {
        AudioController._instance.PlayMusic(5);
        AdsManager.Instance.ShowAD(8, () =>
        {
            GameManager.Instance.i++;
            SaveData.Instance.SpeedBuildTime -= 600;
            View.text_Time.gameObject.SetActive(true);
            UIManager.Instance.GetHandler<SettingViewHandler>().UpdateSettingInfo();
        });
    }

    /// <summary>
    /// Animates out over 0.4 s: the background fades to clear, the back button drops to y -1600 and
    /// the panel rises to y 2000. The view closes only in the panel tween's OnComplete, so it stays
    /// open until the animation ends.
    /// </summary>
    public void OnClickBack()
    {
        AudioController._instance.PlayMusic(5);
        View.Bg.DOColor(Color.clear, 0.4f);
        View.btn_Back.transform.DOLocalMoveY(-1600, 0.4f).SetEase(Ease.OutBack);
        View.officePanel.DOLocalMoveY(2000, 0.4f).SetEase(Ease.OutBack)
            .OnComplete(delegate
            {
                View.Close();
            });
    }

    /// <summary>
    /// Card N is paired with save index N-1. A new building needs a card call here, a button in the
    /// constructor list and its own OnClickLevelUP_ wrapper.
    /// </summary>
    public void UpdateAllOfficeInfo()
    {
        // 根据存档中的建筑信息，更新建筑
        this.UpdateOfficeInfo(View.buildingItem_01, 0);
        this.UpdateOfficeInfo(View.buildingItem_02, 1);
        this.UpdateOfficeInfo(View.buildingItem_03, 2);
        this.UpdateOfficeInfo(View.buildingItem_04, 3);
        this.UpdateOfficeInfo(View.buildingItem_05, 4);
    }

    /// <summary>
    /// Every child widget is looked up by name path on each call, so renaming or moving a child in
    /// the card prefab makes Find return null and the following GetComponent throw.
    /// </summary>
    private void UpdateOfficeInfo(GameObject item, int index)
    {
        Text text_Gold = item.transform.Find("GoldText").GetComponent<Text>();
        Text text_Level1 = item.transform.Find("LevelText1").GetComponent<Text>();
        Text text_Level = item.transform.Find("LevelText1/Level").GetComponent<Text>();
        Text text_effectInfo = item.transform.Find("EffectInfo/EffectNumber").GetComponent<Text>();
        Text text_upLevelEffectInfo = item.transform.Find("UpLevelEffectInfo/EffectNumber").GetComponent<Text>();
        Text text_EffectInfoLevel = item.transform.Find("EffectInfo/LevelText2").GetComponent<Text>();
        Text text_UpLevelEffectInfoLevel = item.transform.Find("UpLevelEffectInfo/LevelText2").GetComponent<Text>();
        Text text_NoEmployee = item.transform.Find("NoneCircle").GetComponent<Text>();
        Text text_MoreEmployee = item.transform.Find("UpLevelEffectInfo/MoreCircle").GetComponent<Text>();
        List<GameObject> Circle = new List<GameObject>(3);
        Circle.Add(item.transform.Find("Circle1").gameObject);
        Circle.Add(item.transform.Find("Circle2").gameObject);
        Circle.Add(item.transform.Find("Circle3").gameObject);
        // All three circles start hidden; the loop below shows only the first EmployeeMaxCount of
        // them.
        Circle[0].SetActive(false);
        Circle[1].SetActive(false);
        Circle[2].SetActive(false);

        GameObject MaxLevelUp = item.transform.Find("Btn_Purchase/MaxLevelUp").gameObject;
        GameObject CanLevelUP = item.transform.Find("Btn_Purchase/CanLevelUP").gameObject;
        GameObject NeedMoneyLevelUP = item.transform.Find("Btn_Purchase/NeedMoneyLevelUP").gameObject;
        Text text_CanLevelUpMoney = CanLevelUP.transform.Find("LevelUpGoldText").GetComponent<Text>();
        Text text_NeedMoneyLevelUpMoney = NeedMoneyLevelUP.transform.Find("LevelUpGoldText").GetComponent<Text>();
        Text text_CanLevelUP1 = item.transform.Find("Btn_Purchase/CanLevelUP/LevelUp").GetComponent<Text>();
        Text text_NeedMoneyLevelUP1 = item.transform.Find("Btn_Purchase/NeedMoneyLevelUP/LevelUp").GetComponent<Text>();
        // All three purchase states start hidden, and exactly one of them is re-enabled by the
        // branch at the end of the method.
        MaxLevelUp.SetActive(false);
        CanLevelUP.SetActive(false);
        NeedMoneyLevelUP.SetActive(false);

        int buildingLv = SaveData.Instance.Buildings[index].buildingLv;
        int EmployeeMaxCount = SaveData.Instance.Buildings[index].EmployeeMaxCount;
        int EmployeeCount = SaveData.Instance.Buildings[index].EmployeeCount;

        // Capacity label shows collected money over buildingLv times 10^16, computed as a long and
        // passed to Number as a string; level 3 gives 30000000000000000. At level 200, where the
        // button stops, this is 2×10^18, still within long's range.
        text_Gold.text = SaveData.Instance.MoneyCollectionList[index] + "/" +
            new Number(buildingLv * 10000000000000000 + "").ToString();
        text_Level1.text = buildingLv + "";
        // The effect is 5 per level, and the preview adds one more level: level 4 shows 20 now and
        // 25 after upgrading.
        text_effectInfo.text = (buildingLv * 5).ToString();
        text_upLevelEffectInfo.text = (buildingLv * 5 + 5).ToString();
        text_EffectInfoLevel.text = buildingLv + "";
        text_UpLevelEffectInfoLevel.text = (buildingLv + 1).ToString();

        // 建筑存钱量的最大程度
        SaveData.Instance.Buildings[index].maxGoldNum = new Number(buildingLv * 10000000000000000 + "");

        // Level 0 uses localized string 5 for the button caption and any higher level uses string
        // 6; both purchase-state captions get the same text.
        if (buildingLv == 0)
        {
            text_CanLevelUP1.text = SaveData.Instance.CodeStringDatas[5].CodeString[SaveData.Instance.Language];
            text_NeedMoneyLevelUP1.text = SaveData.Instance.CodeStringDatas[5].CodeString[SaveData.Instance.Language];
        }
        else
        {
            text_CanLevelUP1.text = SaveData.Instance.CodeStringDatas[6].CodeString[SaveData.Instance.Language];
            text_NeedMoneyLevelUP1.text = SaveData.Instance.CodeStringDatas[6].CodeString[SaveData.Instance.Language];
        }

        // 重新显示员工
        for (int i = 0; i < EmployeeMaxCount; i++)
        {
            // Circle holds three entries, so EmployeeMaxCount above 3 would throw here;
            // OnClickLevelUP stops raising the seat count at 3.
            Circle[i].SetActive(true);
            // 如果这个位置已经有小人了，先删掉再加载
            if (Circle[i].transform.childCount > 0)
            {
                // Only child 0 is removed, which assumes each circle holds at most one icon from
                // the previous render.
                Object.Destroy(Circle[i].transform.GetChild(0).gameObject);
            }
            // Seats beyond the hired employees stay visible as empty circles.
            if (SaveData.Instance.Buildings[index].employeeInBuildingList.Count > i)
            {
                var employeeGO = GameObject.Instantiate(View.employeeArmatureItem, Circle[i].transform);
                int Level = SaveData.Instance.Buildings[index].employeeInBuildingList[i].Level;
                employeeGO.transform.localPosition = new Vector3(0, 0, 0);
                // Sprite names are zero-padded below 10: level 7 loads full07 and level 42 loads
                // full42. Levels outside 1 to 124 keep the prefab's default sprite.
                if (Level < 10 && Level > 0)
                {
                    employeeGO.GetComponent<Image>().sprite = (Resources.Load("Sprites/fullcharacter/full0" + Level, typeof(Sprite)) as Sprite);
                }
                else if (Level >= 10 && Level < 125)
                {
                    employeeGO.GetComponent<Image>().sprite = (Resources.Load("Sprites/fullcharacter/full" + Level, typeof(Sprite)) as Sprite);
                }
            }
        }
        // 如果etr工位数不是满的，那么需要显示加号
        if (EmployeeMaxCount < 3)
        {
            // The plus marker shows whenever fewer than three seats exist, including zero.
            text_MoreEmployee.gameObject.SetActive(true);
        }
        else
        {
            text_MoreEmployee.gameObject.SetActive(false);
        }
        // With no seats at all, the empty-state text shows alongside the plus marker.
        if (EmployeeMaxCount == 0)
        {
            text_NoEmployee.gameObject.SetActive(true);
        }
        else
        {
            text_NoEmployee.gameObject.SetActive(false);
        }

        // From level 200 the button is disabled and shows the max state. Below that, the price
        // (buildingLv + 1) × MaxEmployeeLevel × 1,000,000 decides between the disabled
        // not-enough-money state and the enabled one. For example, level 2 with MaxEmployeeLevel
        // 10 costs 30,000,000.
        if (SaveData.Instance.Buildings[index].buildingLv >= 200)
        {
            buttons[index].interactable = false;
            MaxLevelUp.SetActive(true);
        }
        else if (SaveData.Instance.Money < new Number((buildingLv + 1) * SaveData.Instance.MaxEmployeeLevel * 1000000L + ""))
        {
            buttons[index].interactable = false;
            NeedMoneyLevelUP.SetActive(true);
            text_NeedMoneyLevelUpMoney.text = (new Number((buildingLv + 1) * SaveData.Instance.MaxEmployeeLevel * 1000000L + "")).ToString();
        }
        else
        {
            buttons[index].interactable = true;
            CanLevelUP.SetActive(true);
            text_CanLevelUpMoney.text = (new Number((buildingLv + 1) * SaveData.Instance.MaxEmployeeLevel * 1000000L + "")).ToString();
        }
    }

    /// <summary>
    /// Each slot wrapper plays the click sound and forwards its zero-based building index.
    /// </summary>
    public void OnClickLevelUP_01()
    {
        AudioController._instance.PlayMusic(5);
        OnClickLevelUP(0);
    }

    public void OnClickLevelUP_02()
    {
        AudioController._instance.PlayMusic(5);
        OnClickLevelUP(1);
    }

    public void OnClickLevelUP_03()
    {
        AudioController._instance.PlayMusic(5);
        OnClickLevelUP(2);
    }

    public void OnClickLevelUP_04()
    {
        AudioController._instance.PlayMusic(5);
        OnClickLevelUP(3);
    }

    public void OnClickLevelUP_05()
    {
        AudioController._instance.PlayMusic(5);
        OnClickLevelUP(4);
    }
    /// <summary>
    /// 建筑升级
    /// </summary>
    public void OnClickLevelUP(int index)
    {
        // Precondition: affordability and the level cap are not checked here; they are enforced
        // only through the button state set by UpdateOfficeInfo. lv is the new level, so the
        // charge below equals the price the card displayed.
        int lv = SaveData.Instance.Buildings[index].buildingLv + 1;
        int employeeMaxCount = SaveData.Instance.Buildings[index].EmployeeMaxCount;
        SaveData.Instance.Buildings[index].buildingLv++;
        // Seats grow by one per upgrade until there are three.
        if (employeeMaxCount <= 2) SaveData.Instance.Buildings[index].EmployeeMaxCount++;
        // From new level 3 onward, each upgrade bumps levelUpCount and adds 600 × levelUpCount to
        // SpeedBuildTime, so the first such upgrade adds 600 and the second adds 1200.
        if (lv >= 3) { levelUpCount += 1;SaveData.Instance.SpeedBuildTime += 600 * levelUpCount; }
        // Charged after the level already rose, using lv from before the increment, which is the
        // old level plus one, times MaxEmployeeLevel, times 1,000,000.
        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(new Number(
            SaveData.Instance.MaxEmployeeLevel * 1000000L * lv + ""), OperationMode.Subtract);
        // Refresh order: this panel first so its money-dependent button states update, then the
        // building visuals in the main game and map, then each of the five money collections with
        // Number.Zero.
        this.UpdateAllOfficeInfo();
        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateBuildings();
        UIManager.Instance.GetHandler<MapViewHandler>().UpdateBuildings();
        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoneyCollection(Number.Zero, 0);
        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoneyCollection(Number.Zero, 1);
        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoneyCollection(Number.Zero, 2);
        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoneyCollection(Number.Zero, 3);
        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoneyCollection(Number.Zero, 4);
        // Achievement slot 3 holds the highest level over all buildings, recomputed from scratch
        // on every upgrade.
        int maxLv = 0;
        for (int i = 0; i < GameDefines.DEFAULT_BUILDINGS_COUNT; i++)
        {
            int buildingLv = SaveData.Instance.Buildings[i].buildingLv;
            if (buildingLv > maxLv)
                maxLv = buildingLv;
        }
        SaveData.Instance.AchievementList[3] = maxLv;//成就
        // 解锁任务
        if (SaveData.Instance.TaskList[1] == 0)
            SaveData.Instance.TaskList[1]++;

        // 先将建筑全部关闭，再打开需要的
        for (int i = 0; i < GameDefines.DEFAULT_BUILDINGS_COUNT; i++)
        {
            // For each building, WorkPlaces[i] needs at least EmployeeMaxCount entries and
            // WorkPeoples[i] at least EmployeeCount entries, or the inner loops throw.
            for (int j = 0; j < UIManager.Instance.GetHandler<MainGameViewHandler>().View.btn_Buildings[i].transform.childCount; j++)
            {
                UIManager.Instance.GetHandler<MainGameViewHandler>().View.btn_Buildings[i].transform.GetChild(j).gameObject.SetActive(false);
            }
            for (int j = 0; j < SaveData.Instance.Buildings[i].EmployeeMaxCount; j++)
            {
                UIManager.Instance.GetHandler<MainGameViewHandler>().View.WorkPlaces[i][j].SetActive(true);
            }
            for (int j = 0; j < SaveData.Instance.Buildings[i].EmployeeCount; j++)
            {
                UIManager.Instance.GetHandler<MainGameViewHandler>().View.WorkPeoples[i][j].SetActive(true);
            }
        }
    }
}
