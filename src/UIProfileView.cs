/*
 * Shows and edits the player's profile. Start fills a scroll list with one button per sprite in
 * photoList and loads the saved name and photo. It also sets the two speed-up texts from localized
 * strings. While the view is enabled, two coroutines refresh the money total and the summed
 * employee reward once per second. Close writes the name field and the number of the displayed
 * photo back into SaveData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIProfileView: UIBase
{
    public List<Sprite> photoList = new List<Sprite>();
    public List<Button> photoButtonList = new List<Button>();
    public Button btn_Personal_Info, btn_Close;
    public Button btm_ChangePhoto;
    public GameObject photoView;
    public Image photoDisplay;
    public InputField playerName;
    public Transform slideContent;
    public GameObject buttonTemplate;
    public Text totalIncome;
    public Text deltaIncome;
    public Text speedUpSlot1;
    public Text speedUpSlot2;
    void OnEnable()
    {
        // Unity stops coroutines when the object is deactivated, so both are restarted on every
        // enable; each loops until then.
        StartCoroutine(UpdateTotalIncome());
        StartCoroutine(UpdateDeltaIncome());
    }
    void Start()
    {
        for (int i = 0; i < photoList.Count; i++)
        {
            GameObject photo =Instantiate(buttonTemplate, slideContent);
            photo.GetComponent<Image>().sprite = photoList[i];
            Button button = photo.GetComponent<Button>();
            // The click is routed to the MiscPlayerPhoto component on the clone, so the template
            // must carry an Image, a Button and that component.
            button.onClick.AddListener(photo.GetComponent<MiscPlayerPhoto>().ChangePhoto);

        }
        btn_Close.onClick.AddListener(Close);
        btm_ChangePhoto.onClick.AddListener(TogglePhotoView);
        playerName.text = SaveData.Instance.playerInfo.title;
        // Photo sprites are named as a prefix, a space, then a number; ChangePlayerPhoto and Close
        // split on the space and parse the second part, so a name ending in " 3" gives 3.
        photoDisplay.sprite = Resources.Load<Sprite>("Sprites/CatProfilePhoto/图层 " + SaveData.Instance.playerInfo.photo);
        // Slot 1 shows string 13 with the total time on a new line when that time is above zero,
        // otherwise string 14; slot 2 always shows string 14.
        if(SaveData.Instance.SpeedUpTotalTime > 0)
        {
            speedUpSlot1.text = SaveData.Instance.CodeStringDatas[13].CodeString[SaveData.Instance.Language] + "\n" + SaveData.Instance.SpeedUpTotalTime.ToString();
        }
        else
        {
            speedUpSlot1.text = SaveData.Instance.CodeStringDatas[14].CodeString[SaveData.Instance.Language];
        }
        speedUpSlot2.text = SaveData.Instance.CodeStringDatas[14].CodeString[SaveData.Instance.Language];
    }

    public void ChangePlayerPhoto(GameObject self)
    {
        Sprite sprite = self.GetComponent<Image>().sprite;
        SaveData.Instance.playerInfo.ChangeProfilePhoto(int.Parse(sprite.name.Split(' ')[1]));
        photoDisplay.sprite = sprite;
    }

    public override void Close()
    {
        photoView.SetActive(false);
        gameObject.SetActive(false);
        base.Close();
        // playerInfo is replaced by a new object, so only the title and photo set below carry
        // over.
        SaveData.Instance.playerInfo = new DataPlayerAttributes();
        SaveData.Instance.playerInfo.title = playerName.text;
        SaveData.Instance.playerInfo.photo = int.Parse(photoDisplay.sprite.name.Split(' ')[1]);
    }
    public void TogglePhotoView()
    {
        photoView.SetActive(!photoView.activeSelf);
    }

    public IEnumerator UpdateTotalIncome()
    {
        while (true)
        {
            totalIncome.text = SaveData.Instance.Money.ToString();
            yield return new WaitForSeconds(1);
        }
    }

    public IEnumerator UpdateDeltaIncome()
    {
        while (true)
        {
            // The sum restarts from zero on each tick and skips null containers and those without
            // data.
            Number delta = new Number("0");
            
            foreach (EmployeeContainer item in SaveData.Instance.Employees.Values)
            {
                if (item != null && item.EpyData != null)
                {
                    delta = delta + item.EpyData.Reward;
                }
            }
            deltaIncome.text = delta.ToString();
            yield return new WaitForSeconds(1);
        }
    }
}
