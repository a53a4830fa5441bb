/*
 * Shows how long the cats have been raised, in years and months. It advances one month each time
 * SaveData's MaxEmployeeLevel changes and saves both counters to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour
{
    private static TimeManager instance;

    public static TimeManager Instance { get { return instance; } }

    int Month = 1;
    int Year;

    Text TimeText;

    float currentLv;
    float currentLvMax;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Missing keys read as 0, so a fresh start shows month 1 and no year.
        Month = PlayerPrefs.GetInt("Month");
        Year = PlayerPrefs.GetInt("Year");
        if (Month <= 0)
            Month = 1;


        TimeText = transform.GetChild(0).GetComponent<Text>();
        currentLv = SaveData.Instance.MaxEmployeeLevel;
    }

    void Update()
    {
        currentLvMax = SaveData.Instance.MaxEmployeeLevel;

        if (Input.GetKeyDown(KeyCode.A))
        {
            SaveData.Instance.IsOne = false;
        }
        // Any change in the level, up or down, advances exactly one month.
        if (currentLv != currentLvMax)
        {
            currentLv = currentLvMax;
            IncreaseMonth();
        }
        // The year part is shown only once Year is above zero.
        if (Year > 0)
            TimeText.text = "猫咪已养成" + Year + "年" + Month + "月";
        else
            TimeText.text = "猫咪已养成" + Month + "月";
    }

    void IncreaseMonth()
    {
        Month += 1;
        if (Month > 12)
        {
            IncreaseYear();
            Month = 1;


        }

        PlayerPrefs.SetInt("Month", Month);
        PlayerPrefs.Save();
    }



    void IncreaseYear()
    {
        Year += 1;

        PlayerPrefs.SetInt("Year", Year);
        PlayerPrefs.Save();
    }

}
