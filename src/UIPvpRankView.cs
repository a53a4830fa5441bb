/*
 * Drives a PvP ranking panel. It fills a list of opponents with random flags, online states,
 * defeat counts and names, builds a row of rank reward items, and shows crowned portraits for
 * reward tiers already reached. Tier i unlocks once GameManager.pkNumber exceeds (i+1)*6. Claiming
 * a tier stores the player's MaxEmployeeLevel under the PlayerPrefs key "img"+i, and Map reads
 * that key back to choose the portrait. Clicking an enabled opponent runs PkPVP, which records
 * that a fight was started, closes this panel and prepares the map view's PK screen. Update
 * re-randomises the opponents after 172800 accumulated seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The opponent lists are matched by position. Online[k] switches PlayerPK[k] on or off, so
/// PlayerPK must have at least as many entries as Online. Crown and Rank_Image are indexed by
/// reward tier.
/// </summary>
public class UIPvpRankView : UIBase
{
	/// <summary>
	/// UpdateMapRank runs before UpdatePVPRank, and both clear rankItemTransform first. The reward
	/// row that stays visible is therefore the one UpdatePVPRank builds.
	/// </summary>
	private void Start()
	{
		this.UpdateMapRank();
		for (int i = 0; i < this.PlayerPK.Count; i++)
		{
			// Every opponent button starts the same fight, whichever row was clicked.
			this.PlayerPK[i].onClick.AddListener(delegate()
			{
				this.PkPVP();
			});
		}
		for (int j = 0; j < this.Nationality.Count; j++)
		{
			// Random.Range with int arguments excludes the upper bound, so the suffix is 1 to 11,
			// giving a path such as "Sprites/1115".
			this.Nationality[j].sprite = Resources.Load<Sprite>("Sprites/111" + UnityEngine.Random.Range(1, 12));
		}
		for (int k = 0; k < this.Online.Count; k++)
		{
			// Range(0, 2) picks entry 0 or 1 of the two status strings.
			this.Online[k].text = this.onlineArray[UnityEngine.Random.Range(0, 2)].ToString();
			// A row that draws the second status string gets a disabled fight button. The choice
			// is made anew for each row on each refresh.
			if (this.Online[k].text == "离线")
			{
				this.PlayerPK[k].interactable = false;
			}
			else
			{
				this.PlayerPK[k].interactable = true;
			}
		}
		for (int l = 0; l < this.DefeatNumber.Count; l++)
		{
			this.UpdateDefeat(l);
		}
		for (int m = 0; m < this.PlayerName.Count; m++)
		{
			// The index is drawn from 0 to 123, so PvpNameDatas must hold at least 124 entries.
			this.PlayerName[m].text = DataManager.PvpNameDatas[UnityEngine.Random.Range(0, 124)].Name;
		}
		this.btn_CloseMap.onClick.AddListener(new UnityAction(this.CloseMap));
		this.btn_Map.onClick.AddListener(new UnityAction(this.OpenMap));
		this.Btn_Close.onClick.AddListener(new UnityAction(this.Close));
		this.UpdatePVPRank();
		// This overwrites the constructor's default "1" with the stored value. Once PkPVP has
		// saved "2", Update no longer shows the click hint.
		this.IsJiLu = PlayerPrefs.GetString("IsJiLu");
	}

	public void DeDebug()
	{
		Debug.Log("asdasdasd");
	}

	/// <summary>
	/// This only switches on crowns and portraits for unlocked tiers. It does not create any reward
	/// rows, so the children it destroys stay gone until UpdatePVPRank rebuilds them.
	/// </summary>
	public void UpdateMapRank()
	{
		// Destroy is deferred to the end of the frame, so childCount and GetChild(i) stay stable
		// while this loop walks the children.
		for (int i = 0; i < this.rankItemTransform.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(this.rankItemTransform.transform.GetChild(i).gameObject);
		}
		this.itemRank = new List<GameObject>();
		for (int j = 0; j < GameDefines.DEFAULT_PVP_COUNT; j++)
		{
			this.Map(j);
		}
	}

	public void OpenMap()
	{
		// The rebuild runs before the panel is shown, so crowns and claim buttons reflect the
		// latest pkNumber and claimed rewards.
		this.UpdateMapRank();
		this.UpdatePVPRank();
		this.obj_Map.SetActive(true);
	}

	/// <summary>
	/// Worked example: with pkNumber 13, index 1 passes because 13 &gt; 12, but index 2 returns
	/// because 13 &lt;= 18. Portraits appear only for tiers whose threshold has been passed. Crown
	/// and Rank_Image are never switched off here.
	/// </summary>
	public void Map(int index)
	{
		Debug.Log(index);
		if (MonoSingleton<GameManager>.Instance.pkNumber <= (index + 1) * 6)
		{
			return;
		}
		Debug.Log(MonoSingleton<GameManager>.Instance.pkNumber);
		Debug.Log(index);
		if (index == 0)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			// ToString("00") pads the stored level to two digits, so level 7 loads "full07". A key
			// that was never set reads as 0 and loads "full00".
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img0").ToString("00"));
		}
		if (index == 1)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img1").ToString("00"));
		}
		if (index == 2)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img2").ToString("00"));
			Debug.Log(PlayerPrefs.GetInt("img2"));
		}
		if (index == 3)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img3").ToString("00"));
			Debug.Log(PlayerPrefs.GetInt("img3"));
		}
		if (index == 4)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img4").ToString("00"));
		}
		if (index == 5)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img5").ToString("00"));
		}
		if (index == 6)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img6").ToString("00"));
		}
		if (index == 7)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img7").ToString("00"));
		}
		if (index == 8)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img8").ToString("00"));
		}
		if (index == 9)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img9").ToString("00"));
		}
		if (index == 10)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img10").ToString("00"));
		}
		if (index == 11)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img11").ToString("00"));
		}
		if (index == 12)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img12").ToString("00"));
		}
		if (index == 13)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img13").ToString("00"));
		}
		if (index == 14)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img14").ToString("00"));
		}
		if (index == 15)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img15").ToString("00"));
		}
		if (index == 16)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img16").ToString("00"));
		}
		if (index == 17)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img17").ToString("00"));
		}
		if (index == 18)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img18").ToString("00"));
		}
		if (index == 19)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img19").ToString("00"));
		}
		if (index == 20)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img20").ToString("00"));
		}
		if (index == 21)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img21").ToString("00"));
		}
		if (index == 22)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img22").ToString("00"));
		}
		if (index == 23)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img23").ToString("00"));
		}
		if (index == 24)
		{
			this.Crown[index].gameObject.SetActive(true);
			this.Rank_Image[index].gameObject.SetActive(true);
			this.Rank_Image[index].sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + PlayerPrefs.GetInt("img24").ToString("00"));
		}
	}

	public void CloseMap()
	{
		this.obj_Map.SetActive(false);
	}

	/// <summary>
	/// Only an index of zero or below resumes the countdown. It continues from the start time
	/// already saved in SaveData rather than from now.
	/// </summary>
	public void RankWorldTime(int index)
	{
		if (index <= 0)
		{
			base.StartCoroutine(this.RankCountDown(SaveData.Instance.RankWorldStartTime, index));
		}
	}

	/// <summary>
	/// StartCoroutine runs the first pass at once. The first countdown text is therefore written
	/// before the start time and rank type are saved below.
	/// </summary>
	public void RankTime(int index)
	{
		base.StartCoroutine(this.RankCountDown(DateTime.Now, index));
		SaveData.Instance.RankWorldStartTime = DateTime.Now;
		SaveData.Instance.rankWorldType = (RankWorld)index;
	}

	/// <summary>
	/// The countdown window is 172800 seconds (48 hours), shortened by timeRank. The text is
	/// refreshed once a second until the window runs out. The coroutine then clears timeRank and
	/// sets rankWorldType to Ready.
	/// </summary>
	private IEnumerator RankCountDown(DateTime startTime, int index)
	{
		Debug.Log("asda");
		for (;;)
		{
			TimeSpan elapsed = DateTime.Now.Subtract(startTime);
			// Example: 3600 seconds elapsed with timeRank 0 leaves 169200 seconds. That is 1 day
			// 23 hours, so hours uses TotalHours (47) rather than Hours (23).
			TimeSpan remaining = new TimeSpan(0, 0, (int)(172800.0 - elapsed.TotalSeconds - this.timeRank));
			int hours = (int)remaining.TotalHours;
			int minutes = remaining.Minutes;
			int seconds = remaining.Seconds;
			if (elapsed.TotalSeconds <= 172800f - this.timeRank)
			{
				// The fields are joined without zero padding, so 47 hours, 0 minutes and 5 seconds
				// shows as "47:0:5".
				this.text_CountDown.text = string.Concat(new object[]
				{
					hours,
					":",
					minutes,
					":",
					seconds
				});
				Debug.Log(this.text_CountDown.text);
				yield return new WaitForSeconds(1f);
			}
			else
			{
				// timeRank is cleared here so that the next countdown gets the full 172800
				// seconds.
				this.timeRank = 0f;
				Debug.Log(hours);
				Debug.Log(elapsed.TotalSeconds);
				print("11111");
				SaveData.Instance.rankWorldType = RankWorld.Ready;
				yield break;
			}
		}
	}

	/// <summary>
	/// Each frame, this places a click-hint object on the first interactable opponent button. That
	/// happens only while no fight has been recorded and the map's close button is inactive in the
	/// hierarchy. Otherwise any existing hint is destroyed.
	/// </summary>
	private void Update()
	{
		if (this.IsJiLu != "2" && !this.btn_CloseMap.gameObject.activeInHierarchy)
		{
			for (int i = 0; i < this.PlayerPK.Count; i++)
			{
				// The TempOnClick null check limits the hint to one instance. Once it exists, the
				// loop adds nothing until the else branch destroys it.
				if (this.PlayerPK[i].interactable && this.TempOnClick == null)
				{
					this.TempOnClick = UnityEngine.Object.Instantiate<GameObject>(this.OnclickObj, this.PlayerPK[i].transform);
					break;
				}
			}
		}
		else if (this.TempOnClick != null)
		{
			UnityEngine.Object.Destroy(this.TempOnClick);
			this.TempOnClick = null;
		}
		// time accumulates scaled frame time in seconds and persists only as long as this
		// component does.
		this.time += Time.deltaTime;

		// After 172800 accumulated seconds, the same randomisation as Start runs again and the
		// timer resets to zero.
		if (this.time > 172800f)
		{
			for (int j = 0; j < this.Nationality.Count; j++)
			{
				this.Nationality[j].sprite = Resources.Load<Sprite>("Sprites/111" + UnityEngine.Random.Range(1, 12));
			}
			for (int k = 0; k < this.Online.Count; k++)
			{
				this.Online[k].text = this.onlineArray[UnityEngine.Random.Range(0, 2)].ToString();
				if (this.Online[k].text == "离线")
				{
					this.PlayerPK[k].interactable = false;
				}
				else
				{
					this.PlayerPK[k].interactable = true;
				}
			}
			for (int l = 0; l < this.DefeatNumber.Count; l++)
			{
				this.UpdateDefeat(l);
			}
			for (int m = 0; m < this.PlayerName.Count; m++)
			{
				// This refresh draws names from 0 to 124, one more than the range Start uses.
				this.PlayerName[m].text = DataManager.PvpNameDatas[UnityEngine.Random.Range(0, 125)].Name;
			}
			this.time = 0f;
		}
	}

	/// <summary>
	/// Screen.safeArea is in pixels. PkPVP uses its height to slide the main game view off screen.
	/// </summary>
	public Rect ReturnSafeArea()
	{
		return Screen.safeArea;
	}

	/// <summary>
	/// Saving "2" to IsJiLu and writing PlayerPrefs to disk immediately keeps the click hint hidden
	/// in later sessions.
	/// </summary>
	public void PkPVP()
	{
		this.IsJiLu = "2";
		PlayerPrefs.SetString("IsJiLu", this.IsJiLu);
		PlayerPrefs.Save();
		AudioController._instance.PlayMusic(5);
		// The map view tweens to local y 0 over 0.2 s. The main game view tweens down by four
		// safe-area heights over 0.8 s.
		MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.transform.DOLocalMoveY(0f, 0.2f, false);
		this.Close();
		MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.transform.DOLocalMoveY(-this.ReturnSafeArea().height * 4f, 0.8f, false);
		// Adding Number.Zero changes no value but makes the map handler run its heart update.
		MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().UpdateHeart(Number.Zero, OperationMode.Add);
		MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.PKView.SetActive(true);
		// These three GameManager flags are cleared so that each fight starts from the same state.
		MonoSingleton<GameManager>.Instance.bool_pk1 = false;
		MonoSingleton<GameManager>.Instance.bool_pk2 = false;
		MonoSingleton<GameManager>.Instance.bool_pk3 = false;
		// Both fighters are reset to fixed local positions with unit scale and no rotation. This
		// undoes whatever the previous fight left on their transforms.
		MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.img_Computer.transform.localPosition = new Vector3(304f, 19.1f, 0f);
		MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.img_Computer.transform.localScale = Vector3.one;
		MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.img_Computer.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.img_Player.transform.localPosition = new Vector3(-297f, 19.1f, 0f);
		MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.img_Player.transform.localScale = Vector3.one;
		MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.img_Player.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		// Levels 1 to 9 use a literal "full0" prefix because the level is printed without padding.
		// Levels 0 and those above DEFAULT_MAXLV match neither branch, so both sprites stay as
		// they were.
		if (SaveData.Instance.MaxEmployeeLevel > 0 && SaveData.Instance.MaxEmployeeLevel <= 9)
		{
			MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.img_Player.sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full0" + SaveData.Instance.MaxEmployeeLevel.ToString());
			// The int Range excludes its upper bound, so the opponent is always one level below
			// the player. Level 5 gives "full04", and level 1 gives "full00".
			MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.img_Computer.sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full0" + UnityEngine.Random.Range(SaveData.Instance.MaxEmployeeLevel - 1, SaveData.Instance.MaxEmployeeLevel).ToString());
		}
		else if (SaveData.Instance.MaxEmployeeLevel >= 10 && SaveData.Instance.MaxEmployeeLevel <= GameDefines.DEFAULT_MAXLV)
		{
			MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.img_Player.sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + SaveData.Instance.MaxEmployeeLevel.ToString());
			// The opponent level ranges from level-2 to level+1, padded to two digits. Level 10
			// can give "full08" through "full11".
			MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.img_Computer.sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + UnityEngine.Random.Range(SaveData.Instance.MaxEmployeeLevel - 2, SaveData.Instance.MaxEmployeeLevel + 2).ToString("00"));
		}
		MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.PkView();
		MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.img_Defeat.gameObject.SetActive(false);
		MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.img_Victory.gameObject.SetActive(false);
	}

	/// <summary>
	/// This rebuilds the reward row from scratch: it destroys the old children, then creates
	/// DEFAULT_PVP_COUNT new items. Every claim calls it again so the claimed item redraws without
	/// its button.
	/// </summary>
	public void UpdatePVPRank()
	{
		for (int i = 0; i < this.rankItemTransform.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(this.rankItemTransform.transform.GetChild(i).gameObject);
		}
		this.itemRank = new List<GameObject>();
		for (int j = 0; j < GameDefines.DEFAULT_PVP_COUNT; j++)
		{
			this.UpdatePVP(j);
		}
	}

	/// <summary>
	/// This creates one reward item from the rank prefab. Its first child must carry the claim
	/// Button, and the root must carry an Image.
	/// </summary>
	public void UpdatePVP(int index)
	{
		GameObject rankItem = UnityEngine.Object.Instantiate<GameObject>(this.rank, this.rankItemTransform);
		Button button = rankItem.transform.GetChild(0).GetComponent<Button>();
		Image rankImage = rankItem.GetComponent<Image>();
		// Background sprites exist for indices 0 to 25. Any other index keeps the prefab's own
		// sprite.
		if (index >= 0 && index <= 25)
		{
			rankImage.sprite = Resources.Load<Sprite>("Sprites/Rank" + index);
		}
		// Once a reward is claimed, its button is hidden and no listener is attached. Only claimed
		// items are collected in itemRank.
		if (SaveData.Instance.GetPvpRankRewardList[index])
		{
			button.gameObject.SetActive(false);
			this.itemRank.Add(rankItem);
			return;
		}
		// The listener captures index. Clicks before the tier is unlocked (pkNumber > (index+1)*6)
		// do nothing. For example, index 3 needs pkNumber of at least 25.
		button.onClick.AddListener(delegate()
		{
			if (MonoSingleton<GameManager>.Instance.pkNumber > (index + 1) * 6)
			{
				if (index == 0)
				{
					// The stored level is the player's highest level at the time of claiming. Map
					// reads it back as the portrait for this tier.
					PlayerPrefs.SetInt("img0", SaveData.Instance.MaxEmployeeLevel);
					Debug.Log(SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 1)
				{
					PlayerPrefs.SetInt("img1", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 2)
				{
					PlayerPrefs.SetInt("img2", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 3)
				{
					PlayerPrefs.SetInt("img3", SaveData.Instance.MaxEmployeeLevel);
					Debug.Log(SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 4)
				{
					PlayerPrefs.SetInt("img4", SaveData.Instance.MaxEmployeeLevel);
					Debug.Log(SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 5)
				{
					PlayerPrefs.SetInt("img5", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 6)
				{
					PlayerPrefs.SetInt("img6", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 7)
				{
					PlayerPrefs.SetInt("img7", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 8)
				{
					PlayerPrefs.SetInt("img8", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 9)
				{
					PlayerPrefs.SetInt("img9", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 10)
				{
					PlayerPrefs.SetInt("img10", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 11)
				{
					PlayerPrefs.SetInt("img11", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 12)
				{
					PlayerPrefs.SetInt("img12", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 13)
				{
					PlayerPrefs.SetInt("img13", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 14)
				{
					PlayerPrefs.SetInt("img14", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 15)
				{
					PlayerPrefs.SetInt("img15", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 16)
				{
					PlayerPrefs.SetInt("img16", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 17)
				{
					PlayerPrefs.SetInt("img17", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 18)
				{
					PlayerPrefs.SetInt("img18", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 19)
				{
					PlayerPrefs.SetInt("img19", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 20)
				{
					PlayerPrefs.SetInt("img20", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 21)
				{
					PlayerPrefs.SetInt("img21", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 22)
				{
					PlayerPrefs.SetInt("img22", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 23)
				{
					PlayerPrefs.SetInt("img23", SaveData.Instance.MaxEmployeeLevel);
				}
				if (index == 24)
				{
					PlayerPrefs.SetInt("img24", SaveData.Instance.MaxEmployeeLevel);
				}
				// Every tier pays the same 66666. The value is built from a string for the Number
				// type.
				MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(new Number("66666"), OperationMode.Add, -1);
				MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage("获得了：" + new Number("66666"));
				// The reward is marked claimed before the rebuild, so the new item for this index
				// hides its button.
				SaveData.Instance.GetPvpRankRewardList[index] = true;
				if (index == 0)
				{
					this.UpdatePVPRank();
					return;
				}
				// The scrollbar moves 0.038 per claim after the first, advancing the row alongside
				// progress.
				this.SliderHorizontal.GetComponent<Scrollbar>().value += 0.038f;
				this.UpdatePVPRank();
			}
		});
	}

	/// <summary>
	/// Each index gets a random count inside its own band. For example, index 0 draws 370 to 389
	/// because the upper bound is excluded. Bands are 20 wide down to index 16 (50 to 69) and 10
	/// wide for indices 17 to 20. Indices above 20 leave the text unchanged.
	/// </summary>
	public void UpdateDefeat(int index)
	{
		switch (index)
		{
		case 0:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(370, 390).ToString();
			return;
		case 1:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(350, 370).ToString();
			return;
		case 2:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(330, 350).ToString();
			return;
		case 3:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(310, 330).ToString();
			return;
		case 4:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(290, 310).ToString();
			return;
		case 5:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(270, 290).ToString();
			return;
		case 6:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(250, 270).ToString();
			return;
		case 7:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(230, 250).ToString();
			return;
		case 8:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(210, 230).ToString();
			return;
		case 9:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(190, 210).ToString();
			return;
		case 10:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(170, 190).ToString();
			return;
		case 11:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(150, 170).ToString();
			return;
		case 12:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(130, 150).ToString();
			return;
		case 13:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(110, 130).ToString();
			return;
		case 14:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(90, 110).ToString();
			return;
		case 15:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(70, 90).ToString();
			return;
		case 16:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(50, 70).ToString();
			return;
		case 17:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(40, 50).ToString();
			return;
		case 18:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(30, 40).ToString();
			return;
		case 19:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(20, 30).ToString();
			return;
		case 20:
			this.DefeatNumber[index].text = UnityEngine.Random.Range(10, 20).ToString();
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// The two status strings are stored in a fixed order: the first means the opponent can be
	/// challenged, and the second disables the button. IsJiLu starts as "1" until Start loads the
	/// saved value.
	/// </summary>
	public UIPvpRankView()
	{
		this.onlineArray = new ArrayList();
		this.onlineArray.Add("在线");
		this.onlineArray.Add("离线");
		this.IsJiLu = "1";
	}

	public List<Image> Nationality;

	public List<Text> Online;

	public List<Button> PlayerPK;

	public List<Text> DefeatNumber;

	public List<Text> PlayerName;

	public GameObject rank;

	public Transform rankItemTransform;

	public GameObject SliderHorizontal;

	public Text text_CountDown;

	/// <summary>
	/// Reset on every rebuild. It holds only the items whose reward was already claimed.
	/// </summary>
	private List<GameObject> itemRank;

	private ArrayList onlineArray;

	/// <summary>
	/// Seconds accumulated by Update since the last opponent refresh. It is reset to 0 when it
	/// passes 172800.
	/// </summary>
	public float time;

	public Button btn_CloseMap;

	public Button btn_Map;

	public GameObject obj_Map;

	public GameObject obj_Content;

	public List<Image> Crown;

	public List<Image> Rank_Image;

	/// <summary>
	/// A value of "2" means a fight has been started at least once. Update then stops showing the
	/// click hint.
	/// </summary>
	private string IsJiLu;

	public Button Btn_Close;

	/// <summary>
	/// Prefab instantiated as a child of the first interactable opponent button to draw attention
	/// to it.
	/// </summary>
	public GameObject OnclickObj;

	/// <summary>
	/// The single live hint instance. It is null when no hint is shown.
	/// </summary>
	private GameObject TempOnClick;

	/// <summary>
	/// Seconds subtracted from the 172800-second countdown window, both in the remaining-time
	/// display and in the expiry check.
	/// </summary>
	public float timeRank;
}
