/*
 * Handles one building button or the sale button on the main game view. Dropping a dragged
 * employee grid onto a building puts the employee to work there, dropping it on the button named
 * Button sells it, and hovering lights the building or enlarges the sale button. Start maps the
 * GameObject name to a building slot and, if saved data already shows employees there, starts a
 * repeating coroutine that fills that building's progress bar. Working and Count share
 * SaveData.Instance's building lists and the view's progress bars. The pointer handlers recognise
 * the sale button by index == -1, which Start never assigns, so that value must come from the
 * serialized field.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class BuildingListener : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    private UIMainGameView view;
    private void Start()
    {
        view = MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View;
        // Names outside these cases leave buildingIndex at 0.
        switch (this.gameObject.name)
        {
            case ("Button"):
                buildingIndex = -1;
                break;
            case ("Btn_Building_01"):
                buildingIndex = 0;
                break;
            case ("Btn_Building_02"):
                buildingIndex = 1;
                break;
            case ("Btn_Building_03"):
                buildingIndex = 2;
                break;
            case ("Btn_Building_04"):
                buildingIndex = 3;
                break;
            case ("Btn_Building_05"):
                buildingIndex = 4;
                break;
        }

        for (int i = 0; i < GameDefines.DEFAULT_BUILDINGS_COUNT; ++i)
        {
            // Only the building whose slot matches this button and already has saved employees
            // gets a progress coroutine at start, and index is set to that slot.
            if (SaveData.Instance.Buildings[i].employeeInBuildingList.Count > 0 && buildingIndex == i)
            {
                index = i;
                StartCoroutine("Count1");

            }
        }
    }
    IEnumerator Count1()
    {
        // Waits 0.1 s before showing the progress bar's parent and starting Count.
        yield return new WaitForSeconds(0.1f);
        view.progressBars[index].transform.parent.gameObject.SetActive(true);
        StartCoroutine("Count");
    }

    //鼠标进入事件
    public void OnPointerEnter(PointerEventData eventData)
    {

        // The sale button grows and becomes clickable only while a drag is over it whose pressed
        // object is a Grid holding an employee; a building button instead lights its building.
        if (index == -1)
        {
            if (eventData.pointerDrag != null)

                if (eventData.pointerPress != null && eventData.pointerPress.GetComponent<Grid>() != null && eventData.pointerPress.GetComponent<Grid>().Container.HasData)
                {
                    GetComponent<UnityEngine.UI.Button>().interactable = true;
                    transform.DOScale(1.3f, 0.1f);
                }

        }
        else
        {
            view.Building_Lights[index].SetActive(true);

        }


    }

    /// <summary>
    /// Reverses OnPointerEnter. The sale button shrinks back and becomes non-interactable even when
    /// no drag was in progress.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {

        if (index == -1)
        {
            transform.DOScale(1f, 0.1f);
            GetComponent<UnityEngine.UI.Button>().interactable = false;


        }
        else
        {
            view.Building_Lights[index].SetActive(false);

        }

    }

    /// <summary>
    /// Ignores drops of anything but a Grid holding an idle employee. The target is chosen by
    /// GameObject name, so renaming a button changes what a drop does; an unknown name only resets
    /// the grid.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        if (eventData.pointerPress == null)
        {
            return;
        }
        Grid grid = eventData.pointerPress.GetComponent<Grid>();
        if (grid == null || !grid.Container.HasData || grid.Container.IsWorking)
        {
            return;
        }
        switch (name)
        {
            case "Button":
                Delete(grid);
                break;
            case "Btn_Building_01":
                Working(grid, 0);
                break;
            case "Btn_Building_02":
                Working(grid, 1);
                break;
            case "Btn_Building_03":
                Working(grid, 2);
                break;
            case "Btn_Building_04":
                Working(grid, 3);
                break;
            case "Btn_Building_05":
                Working(grid, 4);
                break;
            default:
                eventData.pointerPress.GetComponent<Grid>().InitState();
                break;
        }
    }
    /// <summary>
    /// Runs every 0.1 s until it is stopped. While the building's collected money is within
    /// maxGoldNum, each tick adds the average employee level divided by 70: one level-7 employee
    /// adds 0.1, so the bar fills in 10 ticks and wraps to 0. The bar is held full when the levels
    /// sum to 10 or more, and also when the money exceeds maxGoldNum.
    /// </summary>
    IEnumerator Count()
    {
        while (true)
        {
            if (SaveData.Instance.MoneyCollectionList[index] <= SaveData.Instance.Buildings[index].maxGoldNum)
            {
                ReadEmployeeLevels(index);

                if (employeeLevels[0] + employeeLevels[1] + employeeLevels[2] >= 10)
                {

                    view.progressBars[index].fillAmount = 1;
                }
                else
                {

                    if (SaveData.Instance.Buildings[index].employeeInBuildingList.Count == 3)
                    {


                        view.progressBars[index].fillAmount += (SaveData.Instance.Buildings[index].employeeInBuildingList[2].Level + SaveData.Instance.Buildings[index].employeeInBuildingList[1].Level + SaveData.Instance.Buildings[index].employeeInBuildingList[0].Level) / 210f;
                    }
                    else if (SaveData.Instance.Buildings[index].employeeInBuildingList.Count == 2)
                    {

                        view.progressBars[index].fillAmount += (SaveData.Instance.Buildings[index].employeeInBuildingList[0].Level + SaveData.Instance.Buildings[index].employeeInBuildingList[1].Level) / 140f;
                    }
                    else if (view.progressBars.Count > index && SaveData.Instance.Buildings.Count > index && SaveData.Instance.Buildings[index].employeeInBuildingList.Count > 0)
                    {
                        view.progressBars[index].fillAmount += (SaveData.Instance.Buildings[index].employeeInBuildingList[0].Level) / 70f;
                    }

                    if (view.progressBars[index].fillAmount >= 1)

                    {
                        view.progressBars[index].fillAmount = 0;
                    }
                }

            }
            else
            {
                view.progressBars[index].fillAmount = 1;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Scratch buffer for the levels of up to three employees; only elements 0-2 are written. With
    /// no employees, element 0 keeps its previous value.
    /// </summary>
    private int[] employeeLevels = new int[5];

    void ReadEmployeeLevels(int index)
    {
        if (SaveData.Instance.Buildings[index].employeeInBuildingList.Count == 3)
        {
            employeeLevels[2] = SaveData.Instance.Buildings[index].employeeInBuildingList[2].Level;
            employeeLevels[1] = SaveData.Instance.Buildings[index].employeeInBuildingList[1].Level;

        }
        else if (SaveData.Instance.Buildings[index].employeeInBuildingList.Count == 2)
        {
            employeeLevels[2] = 0;
            employeeLevels[1] = SaveData.Instance.Buildings[index].employeeInBuildingList[1].Level;

        }
        else
        {

            employeeLevels[1] = employeeLevels[2] = 0;
        }

        if (employeeLevels.Length != 0 && SaveData.Instance.Buildings.Count > index && SaveData.Instance.Buildings[index].employeeInBuildingList.Count > 0)
        {
            employeeLevels[0] = SaveData.Instance.Buildings[index].employeeInBuildingList[0].Level;
        }
    }
    public int index;
    private int buildingIndex;
    /// <summary>
    /// Refuses with message 34 and resets the grid when the building is full. Otherwise it marks
    /// the grid as working, records the employee in the building's lists and restarts this
    /// component's Count coroutine, which reads the field index rather than the parameter.
    /// </summary>
    private void Working(Grid grid, int index)
    {
        if (SaveData.Instance.Buildings[index].EmployeeCount >= SaveData.Instance.Buildings[index].EmployeeMaxCount)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[34].CodeString[SaveData.Instance.Language]);
            grid.InitState();
            return;
        }
        grid.SetCarColor(new Color(212 / 255f, 212 / 255f, 212 / 255f));
        grid.InitState();
        grid.Work(true);
        grid.Container.BuildingIndex = index;
        SaveData.Instance.Buildings[index].EmployeeCount++;
        SaveData.Instance.Buildings[index].employeeInBuildingList.Add(grid.Container.EpyData);

        // Level text followed by the current local date-time text; for example, level 3 gives "3"
        // and then the time string.
        var id = grid.Container.EpyData.Level.ToString() + System.DateTime.Now.ToString();
        SaveData.Instance.Buildings[index].indexList.Add(grid.Container.EpyData.Level);
        SaveData.Instance.Buildings[index].idList.Add(id);
        grid.Container.index = grid.Container.EpyData.Level;
        grid.Container.id = id;
        // 每栋一个进度协程：再放进一只猫不另开
        StopCoroutine("Count");
        StartCoroutine("Count");
        view.progressBars[index].transform.parent.gameObject.SetActive(true);
        // All children of each building button are hidden first; then the first EmployeeMaxCount
        // work-place objects and the first EmployeeCount people objects of that building are
        // activated.
        for (int i = 0; i < GameDefines.DEFAULT_BUILDINGS_COUNT; i++)
        {
            for (int j = 0; j < MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Buildings[i].transform.childCount; j++)
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Buildings[i].transform.GetChild(j).gameObject.SetActive(false);
            }
            for (int j = 0; j < SaveData.Instance.Buildings[i].EmployeeMaxCount; j++)
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.WorkPlaces[i][j].SetActive(true);
            }

            for (int j = 0; j < SaveData.Instance.Buildings[i].EmployeeCount; j++)
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.WorkPeoples[i][j].SetActive(true);
            }
        }
    }
    private void Delete(Grid grid)
    {
        // Pays Price / 1000, so a price of 5000 returns 5. The amount is added to money and shown
        // after message 33, and then the slot is emptied.
        Number salePrice = grid.Container.EpyData.Price / 1000f;
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(salePrice, OperationMode.Add, -1);
        MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[33].CodeString[SaveData.Instance.Language] + salePrice);
        grid.Container.Clear();
        grid.InitState();
    }
}
