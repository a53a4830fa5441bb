/*
 * Drives the UIMapView screen. The constructor hands the view one handler method per button, and
 * each of those methods plays a click sound, then opens or closes a panel, switches screens or
 * starts an ad. The two code-redemption flows write the same View.time and View.conin and record a
 * one-time claim in PlayerPrefs. UpdateHeart and UpdateBuildings push SaveData state into the
 * view. FireWorks is a coroutine that never ends on its own.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System;
using System.Collections;
public class MapViewHandler : UIHandler
{
    public UIMapView View;
    public bool douyin = true;
    public bool video = true;

    public MapViewHandler(UIBase component) : base(component)
    {
        View = component as UIMapView;

        View.OnClickStaffonly = OnClickStaffonly;
        View.OnClickShop = OnClickShop;
        View.OnClickCelebrationSelection = OnClickCelebrationSelection;
        View.OnClickAdSpeed = OnClickAdSpeed;
        View.OnClickDouYin = OnClickDouYin;
        View.OnClickVideo = OnClickVideo;
        View.OnClickConversion_Douyin = OnClickConversion_Douyin;
        View.OnClickConversion_Video = OnClickConversion_Video;
        View.OnClickCloseDouyin = OnClickCloseDouyin;
        View.OnClickCloseVideo = OnClickCloseVideo;
        View.OnClickFeeding = OnClickFeeding;
    }
    public void OnClickDouYin()
    {
        AudioController._instance.PlayMusic(5);
        View.DouYinPanel.SetActive(true);
       
    }

    public void OnClickVideo()
    {
        AudioController._instance.PlayMusic(5);
        View.VideoPanel.SetActive(true);
    }
    /// <summary>
    /// Maps a stored claim marker to the douyin flag: 1 gives false, 0 gives true, and any other
    /// value leaves the flag as the previous call set it.
    /// </summary>
    public bool CanClaimDouyin(int claimed)
    {

        if (claimed == 1)
        {
            douyin = false;
        }
        else if (claimed == 0)
        {
            douyin = true;
        }
        return douyin;


    }
    public void OnClickConversion_Douyin()
    {
        AudioController._instance.PlayMusic(5);
        CanClaimDouyin(PlayerPrefs.GetInt("douyin"));
        // Redemption needs an unclaimed flag and non-empty text in the panel's Panel/InputField
        // child; if either child is renamed, Find returns null and this line throws.
        if (douyin && !string.IsNullOrEmpty(View.DouYinPanel.transform.Find("Panel").transform.Find("InputField").GetComponent<InputField>().text))
        {
            View.btn_ConversionDouyin.interactable = false;
            UIManager.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
            // Both redemption flows write the same View.time and View.conin, so a claim in one
            // overwrites the value set by the other; 3 * 3600 is 10800.
            View.time = 3 * 3600;
            View.conin = true;
            // Stored after the UI changes, so the next attempt reads 1 and CanClaimDouyin blocks
            // it across restarts.
            PlayerPrefs.SetInt("douyin", 1);
        }
    }
    public bool CanClaimVideo(int claimed)
    {

        if (claimed == 1)
        {
            video = false;
        }
        else if (claimed == 0)
        {
            video = true;
        }
        return video;


    }
    public void OnClickConversion_Video()
    {
        AudioController._instance.PlayMusic(5);

        // Same flow as the douyin redemption, keyed on "video" and using the video panel's own
        // InputField and button.
        CanClaimVideo(PlayerPrefs.GetInt("video"));
        if (video&& !string.IsNullOrEmpty(View.VideoPanel.transform.Find("Panel").transform.Find("InputField").GetComponent<InputField>().text))
        {

          
            View.btn_ConversionVideo.interactable = false;
            UIManager.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
            View.time = 3 * 3600;
            View.conin = true;
                PlayerPrefs.SetInt("video", 1);

       }
    }

    public void OnClickCloseDouyin()
    {
        AudioController._instance.PlayMusic(5);
        View.DouYinPanel.SetActive(false);
    }
    public void OnClickCloseVideo()
    {
        Debug.Log("关闭视频");
        View.VideoPanel.SetActive(false);
    }
    public void OnClickAdSpeed()
    {
        // While the celebration is Colding or Ready, the player gets a message and no ad is
        // offered.
        if (SaveData.Instance.CurrentCelebrationType == CelebrationType.Colding || SaveData.Instance.CurrentCelebrationType == CelebrationType.Ready)
        {
            UIManager.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[32].CodeString[SaveData.Instance.Language]);
            return;
        }

        // The reward is applied only in the callback that AdsManager runs for ShowAD(8). It adds
        // 300 to timeReduce on the handler registered with UIManager, not on this instance's View
        // directly.
        AdsManager.Instance.ShowAD(8, delegate
        {
            UIManager.Instance.GetHandler<MapViewHandler>().View.timeReduce += 300f;
            GameManager.Instance.i++;
        });
    }

    public void OnClickStaffonly()
    {
        AudioController._instance.PlayMusic(5);
        // Swaps screens by tweening alone: the main game view slides to local Y 0 in 0.2 s while
        // the map view slides up to 1920 in 0.8 s, and neither view is closed.
        UIManager.Instance.GetHandler<MainGameViewHandler>().View.transform.DOLocalMoveY(0, 0.2f);
        View.transform.DOLocalMoveY(1920, 0.8f);
    }

    public void OnClickShop()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("BuffShopView", false);
        UIManager.Instance.GetHandler<BuffShopViewHandler>().UpdateAllBuff();
        AdsManager.Instance.ShowIntersititialAd(1, null);
        int Ad = UnityEngine.Random.Range(0, 2);

    }
    public void OnClickCelebrationSelection()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("CelebrationView", false);
        UIManager.Instance.GetHandler<CelebrationViewHandler>().UpdateAllCelebration();
        AdsManager.Instance.ShowIntersititialAd(1, null);
        int Ad= UnityEngine.Random.Range(0, 2);
    }
    public void OnClickFeeding()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("FeedingView", false);
    }

    /// <summary>
    /// Add and Subtract change SaveData.Heart; any other mode leaves Heart unchanged but still
    /// pulses the label and rewrites its text.
    /// </summary>
    public void UpdateHeart(Number num, OperationMode mode)
    {
        switch (mode)
        {
            case OperationMode.Add:
                SaveData.Instance.Heart += num;
                break;
            case OperationMode.Subtract:
                SaveData.Instance.Heart -= num;
                break;
        }

        View.heartAllText.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        View.heartAllText.transform.DOScale(Vector3.one, 0.2f);
        View.heartAllText.text = SaveData.Instance.Heart.ToString();

    }
    /// <summary>
    /// Each pass spawns one firework, keeps it for 0.5–2 s, destroys it and then waits 0.1–0.5 s.
    /// At most one firework exists at a time, and the loop stops only when the coroutine is
    /// stopped.
    /// </summary>
    public IEnumerator FireWorks()
    {


        while (true)
        {
            // The int overload of Random.Range excludes its upper bound, so x falls in -400..399
            // and y in -100..849 inside FireworkContainer.
            Vector3 pos = new Vector3(UnityEngine.Random.Range(-400, 400), UnityEngine.Random.Range(-100, 850), 0);
            GameObject firework = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Armature/FireWorksArmature"), View.FireworkContainer.transform);
            firework.transform.localPosition = pos;
            // The scale is 20..79 for the same reason; for example, 50 gives localScale (50, 50,
            // 1).
            int scale= UnityEngine.Random.Range(20, 80);
            firework.transform.localScale = new Vector3(scale, scale, 1);
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 2f));
            GameObject.Destroy(firework);
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f));
        }
    }

    /// <summary>
    /// Buildings[0] to [4] map in order to the Circus, Carrouse, FireBalloon, GiantStride and
    /// FerrisWheel images. Level 0 hides an image and any other level shows it; fewer than five
    /// entries would throw.
    /// </summary>
    public void UpdateBuildings()
    {
        if (SaveData.Instance.Buildings[0].buildingLv == 0)
        {
            View.Image_Circus.GetComponent<Image>().enabled = false;
        }
        else
        {
            View.Image_Circus.GetComponent<Image>().enabled = true;
        }

        if (SaveData.Instance.Buildings[1].buildingLv == 0)
        {
            View.Image_Carrouse.GetComponent<Image>().enabled=false;

        }
        else
        {
            View.Image_Carrouse.GetComponent<Image>().enabled = true;

        }

        if (SaveData.Instance.Buildings[2].buildingLv == 0)
        {
            View.Image_FireBalloon.GetComponent<Image>().enabled = false;
        }
        else
        {
            View.Image_FireBalloon.GetComponent<Image>().enabled = true;
        }

        if (SaveData.Instance.Buildings[3].buildingLv == 0)
        {
            View.Image_GiantStride.GetComponent<Image>().enabled = false;
        }
        else
        {
            View.Image_GiantStride.GetComponent<Image>().enabled = true;
        }

        if (SaveData.Instance.Buildings[4].buildingLv == 0)
        {
            View.Image_FerrisWheel.GetComponent<Image>().enabled = false;
        }
        else
        {
            View.Image_FerrisWheel.GetComponent<Image>().enabled = true;
        }
    }
}
