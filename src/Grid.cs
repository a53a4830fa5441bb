/*
 * Drives one slot of the cat grid: it shows the cat held by Container, lets the player drag that
 * cat onto another slot to merge equal levels or swap, pays out gold while the cat works in a
 * building, and advances tutorial steps. InitState redraws the slot from Container, and both this
 * slot and other slots call it after any change. A press creates a floating DragItem under the
 * view's ItemContent, dragging moves it, and a release or click destroys it. OnDrop runs on the
 * slot under the pointer and treats the pressed slot as the source. Update also makes the cat
 * speak at random moments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The pointer handlers let one slot act both as a drag source (down, drag, up, click) and as a
/// drop target (drop).
/// </summary>
public class Grid : MonoBehaviour, IPointerDownHandler, IDragHandler, IDropHandler, IPointerClickHandler, IPointerUpHandler
{
    /// <summary>
    /// Holds the slot's employee data, working flag and building index; everything this class shows
    /// comes from it.
    /// </summary>
    public EmployeeContainer Container;
    /// <summary>
    /// Seconds counted toward the next payout. It counts twice as fast during speed-up and is reset
    /// by Work, InitState and each payout.
    /// </summary>
    public float GameTime;
    /// <summary>
    /// Speech lines are separated by newlines. Each line holds one phrase per language, separated
    /// by semicolons, and CatSpeaking picks the phrase at index SaveData.Instance.Language.
    /// </summary>
    private string catSpeakingText = "一起唱，喵喵喵 ~;Sing together, oh~;一緒に歌いなさい、あ〜;Chantons ensemble, oh ~;같이 노래하고, 오 ~; Singe zusammen, oh ~\n你又有新猫了;You have a new cat again.; あなたはまた新しい猫を飼っています。;Vous avez encore un nouveau chat.; 다시 새 고양이가 생겼어.; Du hast wieder eine neue Katze.\n我是招财喵！;I am lucky!;私はラッキーだ！;J'ai de la chance!;나는 운이 좋다!;Ich habe Glück!\n没有感情的赚钱喵;Making money without feelings喵; 気持ちなしでお金を稼ぐ喵;Gagner de l'argent sans ressentir;느낌없이 돈 버는 것;Geld verdienen ohne Gefühle\n我要玩毛线球;I want to play with a ball of yarn.;私は糸の玉で遊びたいです。;Je veux jouer avec une pelote de laine.; 나는 실로 공을 가지고 놀고 싶다.; Ich möchte mit einem Wollknäuel spielen.\n多喝热水身体好;Drink plenty of hot water, good health;お湯をたくさん飲む、健康;Buvez beaucoup d'eau chaude, en bonne santé;뜨거운 물, 건강을 많이 마셔 라.;Trinken Sie viel heißes Wasser, gute Gesundheit\n饿死了; starving;餓死した;Mort de faim;죽음에 굶주린; Zu Tode gehungert\n快陪朕用膳; Quickly accompanying meals;すぐに食事をとる;Accompagnement rapide des repas; 신속하게 식사 제공;Schnell begleitende Mahlzeiten\n今夜陪朕侍寝; Staying with you tonight; 今夜あなたと一緒にいること;Rester avec toi ce soir;오늘 밤 너와 함께있어.; Heute Nacht bei dir bleiben\n摆驾回窝; Riding back to the nest;巣に戻る;Retour au nid;둥지에 다시 타고;Zurück zum Nest reiten\n朕要征婚;Marriage;結婚;Le mariage; 결혼;Die Ehe\n小舌头有点麻;Small tongue is a bit numb;小さい舌は少ししびれている;Petite langue est un peu engourdi; 작은 혀는 약간 마비입니다.; Kleine Zunge ist ein bisschen taub\n强行卖萌;Forcibly selling; 強制販売;Vente forcée; 강제 판매; Zwangsweise verkaufen\n双喵合体！;Double fit!; ダブルフィット！;Double fit!; 이중 적합!; Double Fit!\n踮起脚尖，提起裙边;Pick up your toes and lift the skirt; つま先をつまんでスカートを持ち上げます;Ramassez vos orteils et soulevez la jupe;발가락을 들고 치마를 들어 올리십시오.;Nimm deine Zehen und hebe den Rock hoch\n给你吸好了;I sucked it for you.;私はあなたのためにそれを吸いました。;Je l'ai sucé pour toi.;나는 너를 위해 그것을 빨아 들였다.;Ich habe es für dich gelutscht.\n给铲屎官加薪;Give the shovel a salary increase; シャベルに昇給を与える;Augmenter le salaire de la pelle; 삽에 급여 인상;Geben Sie der Schaufel eine Gehaltserhöhung\n洗澡是不可能的;Bathing is impossible;入浴は不可能です;Se baigner est impossible; 입욕은 불가능합니다.; Baden ist unmöglich\n陪伴是最好的告白; Companionship is the best confession;交際は最高の告白です;La camaraderie est la meilleure confession; 동행은 최고의 고백입니다.;Kameradschaft ist das beste Geständnis\n来口82年的猫粮; Cat food for 82 years;82年間のキャットフード;Nourriture pour chat depuis 82 ans;82 년간 고양이 먹이;Katzenfutter seit 82 Jahren\n好美一只喵; So beautiful; とても美しい;Si belle; 너무 아름다워.; So schön\n我眼睛里有星星;I have stars in my eyes; 私は私の目に星があります;J'ai des étoiles dans les yeux;내 눈에는 별이있다.;Ich habe Sterne in meinen Augen\n撸我撸我喵;Let me help me; 私を助けてあげましょう;Laisse moi m'aider;나 좀 도와 줘.;Lass mich mir helfen\n我会害羞呀;I will be shy.; 私は恥ずかしがり屋になります。;Je serai timide;나는 부끄러워 할 것이다.;Ich werde schüchtern sein.\n让我们一起摇摆; Let's swing together;一緒に振りましょう;Balançons ensemble;함께 흔들어 가자.;Lass uns zusammen schwingen\n小爪爪捶你哦;Small claws, you are oh;小さな爪、あなたはおお;Petites griffes, tu es oh;작은 발톱, 당신은 오;Kleine Krallen, du bist oh\n我草鸡凶的哦;I am so murderous.; 私はとても殺人的です。;Je suis tellement meurtrière.; 나는 너무 살인적이다.;Ich bin so mörderisch.\nGive me five; Give me five;5つあげて;Tape la;5 개주세요.;Gib mir fünf\n~牵手手吗; ~Hand in hand?;手をつないで〜;~Main dans la main?;~손 잡고?;~Hand in Hand?\n舔舔小肉爪; Small meat claw;小さな肉つめ;Petite griffe de viande; 작은 고기 갈고리;Kleine Fleischkralle";
    private Text catSpeakingTextbox;
    private GameObject catSpeakingBubble;

    /// <summary>
    /// Working is the indicator shown while the cat works; its child Min is the dial that Update
    /// turns.
    /// </summary>
    GameObject Working;
    GameObject Min;

    GameObject Armature;
    DragonBones.UnityArmatureComponent ArmatureComponent;
    GameObject armatureBall;

    /// <summary>
    /// Floating copy of the cat that follows the pointer; OnPointerDown creates it and
    /// ClearDragItem destroys it.
    /// </summary>
    GameObject DragItem;
    /// <summary>
    /// Pointer position in the main view's local space, refilled on press and on each drag event.
    /// </summary>
    Vector2 DragPos;

    /// <summary>
    /// The two images flashed during a merge, showing the sprite of the level that was merged.
    /// </summary>
    GameObject EmployeeFullCharacter1;
    GameObject EmployeeFullCharacter2;
    Image catImage;
    private UIMainGameView view;
    public Image img_GiftBox;
    public Image img_light1;
    public Image img_light2;
    /// <summary>
    /// Level stored by ShowArmature for DelayShow, which runs 0.5 s later through Invoke and cannot
    /// take an argument.
    /// </summary>
    public int TempLv;
    private AudioSource audio;

    /// <summary>
    /// Shows one random line in the current language for 5 seconds. Language indexes the semicolon
    /// fields of the chosen line, so it must be lower than that line's field count. Update only
    /// starts this while the bubble is hidden, so two bubbles never overlap.
    /// </summary>
    IEnumerator CatSpeaking()
    {
        var texts = catSpeakingText.Split('\n');
        catSpeakingBubble.SetActive(true);
        var speakingTextBox = catSpeakingBubble.GetComponentInChildren<Text>();
        // Random.Range with int bounds excludes the upper bound, so every line can be picked and
        // the index stays in range.
        speakingTextBox.text = texts[UnityEngine.Random.Range(0, texts.Length)].Split(';')[SaveData.Instance.Language];
        yield return new WaitForSeconds(5f);
        catSpeakingBubble.SetActive(false);
    }
    /// <summary>
    /// Finds children by name and position. The prefab must keep the speech bubble as child 0, with
    /// its Text as the bubble's first child, plus children named Working, Working/Min,
    /// EmployeeFullCharacter1, EmployeeFullCharacter2 and Cat. If a name is missing, Find returns
    /// null and the .gameObject access throws.
    /// </summary>
    void Awake()
    {
        Working = transform.Find("Working").gameObject;
        Min = transform.Find("Working/Min").gameObject;
        EmployeeFullCharacter1 = transform.Find("EmployeeFullCharacter1").gameObject;
        EmployeeFullCharacter2 = transform.Find("EmployeeFullCharacter2").gameObject;
        catImage = transform.Find("Cat").GetComponent<Image>();

        catSpeakingBubble = transform.GetChild(0).gameObject;
        catSpeakingTextbox = catSpeakingBubble.transform.GetChild(0).GetComponent<Text>();
    }

    /// <summary>
    /// InitState reads Container, which this component never assigns itself. The view is cached
    /// here for OnPointerClick's progress bars.
    /// </summary>
    void Start()
    {
        InitState();
        audio = GetComponent<AudioSource>();
        view = MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View;
    }
    /// <summary>
    /// Sets the container's working flag, matches the clock indicator to it and restarts the payout
    /// timer, so switching work on or off never carries over partial progress.
    /// </summary>
    public void Work(bool state)
    {
        Container.IsWorking = state;
        Working.SetActive(Container.IsWorking);
        GameTime = 0;
    }

    /// <summary>
    /// Updates the cat image for a level. With reload it plays the merge flash: both flash images
    /// show the sprite for lv-1 and shrink away, then DelayShow shows the new level 0.5 s later.
    /// Without reload the sprite appears at once, and with state false the cat is hidden. Example:
    /// merging two level-4 cats gives lv 5, which flashes full04 and then shows full05.
    /// </summary>
    private void ShowArmature(bool state, int lv = -1, bool reload = false)
    {
        if (state && reload)
        {
            // Flash sprite names use two digits. Levels up to 10 use the full0 prefix with lv-1
            // (lv 10 gives full09), and higher levels use full with lv-1 (lv 11 gives full10).
            // Level 1 is raised to 2, so lv-1 is at least 1, and TempLv later receives that raised
            // value.
            if (lv > 0 && lv <= 10)
            {
                if (lv == 1)
                    lv = 2;
                    EmployeeFullCharacter1.transform.GetChild(0).GetComponent<Image>().sprite= Resources.Load<Sprite>("Sprites/fullcharacter/full0" + (lv - 1));
            }
            else if (lv <= GameDefines.DEFAULT_MAXLV && lv > 10)
            {
                    EmployeeFullCharacter1.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + (lv - 1));

                }

                if (lv > 0 && lv <= 10)
            {
                if (lv == 1)
                    lv = 2;
                    EmployeeFullCharacter2.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full0" + (lv - 1));
            }
            else if (lv <= GameDefines.DEFAULT_MAXLV && lv > 10)
            {
                    EmployeeFullCharacter2.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + (lv - 1));
                }
                // Each flash image is shown and set to scale 2 with a zero-length tween, then
                // tweens to 0 over 0.5 s, the same delay DelayShow waits.
                EmployeeFullCharacter1.SetActive(true);
                EmployeeFullCharacter2.SetActive(true);

                EmployeeFullCharacter1.transform.GetChild(0).DOScale(2, 0).SetEase(Ease.Linear);
                EmployeeFullCharacter1.transform.GetChild(0).DOScale(0, 0.5f).SetEase(Ease.Linear);

                EmployeeFullCharacter2.transform.GetChild(0).DOScale(2, 0).SetEase(Ease.Linear);
                EmployeeFullCharacter2.transform.GetChild(0).DOScale(0, 0.5f).SetEase(Ease.Linear);


            }

            if (state && reload)
            {
                TempLv = lv;
                // Invoke finds the method by its name string, so renaming DelayShow would silently
                // stop the new sprite from appearing. Until then the cat image keeps its previous
                // sprite.
                Invoke("DelayShow", 0.5f);
            }
            if (state && !reload)
            {
                // Here the sprite number is the level itself: levels 1 to 9 give full01 to full09,
                // and levels 10 up to DEFAULT_MAXLV give full10 onward. A level outside both
                // ranges keeps the old sprite but still shows the image.
                if (lv <= 9 && lv > 0)
                {
                    catImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full0" + lv);
                }
                else if (GameDefines.DEFAULT_MAXLV >= lv && lv > 9)
                {
                    catImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + lv);
                    Debug.Log(lv);
                }

                catImage.gameObject.SetActive(state);

            }
            if (!state)
            {
                catImage.gameObject.SetActive(state);
            }
        }

        /// <summary>
        /// Second half of the merge effect: sets the sprite for TempLv using the same naming as the
        /// non-reload path, then shows the cat.
        /// </summary>
        private void DelayShow()
        {
            if (TempLv <= 9 && TempLv > 0)
            {
                catImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full0" + TempLv);
            }
            else if (GameDefines.DEFAULT_MAXLV >= TempLv && TempLv > 9)
            {
                catImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + TempLv);
            }

            catImage.gameObject.SetActive(true);
        }
        /// <summary>
        /// The child named 7 is the merge effect. OnDrop shows it and hides it 0.7 s later through
        /// a named Invoke.
        /// </summary>
        private void ShowComposeAni()
        {
            transform.Find("7").gameObject.SetActive(true);
        }
        private void CloseComposeAni()
        {
            transform.Find("7").gameObject.SetActive(false);
        }

        /// <summary>
        /// Runs a 7-second sequence: the gift box hides after 5 s, then the two light images show
        /// for 2 s.
        /// </summary>
        public void CloseGiftBox()
        {
            StartCoroutine(CloseGift());
        }
        IEnumerator CloseGift()
        {
            yield return new WaitForSeconds(5);
            img_GiftBox.gameObject.SetActive(false);
            img_light1.gameObject.SetActive(true);
            img_light2.gameObject.SetActive(true);
            StartCoroutine(Lighting());
        }
        IEnumerator Lighting()
        {
            yield return new WaitForSeconds(2f);
            img_light1.gameObject.SetActive(false);
            img_light2.gameObject.SetActive(false);
        }

        /// <summary>
        /// Redraws the slot from Container. A slot with data shows the cat for its level and
        /// re-applies its current working flag through Work. An empty slot hides the cat and the
        /// working indicator. Because Work resets GameTime, every call restarts the payout
        /// countdown.
        /// </summary>
        public void InitState()
        {
            if (Container.HasData)
            {
                ShowArmature(true, Container.EpyData.Level);

                if (Container.IsWorking)
                {
                    Work(true);
                    GameTime = 0;
                }
                else
                {
                    Work(false);
                    GameTime = 0;
                }
            }
            else
            {
                ShowArmature(false, -1, false);
                Working.SetActive(false);

            }
        }
        /// <summary>
        /// Destroys the floating copy if one exists. Every pointer up and some clicks call this, so
        /// it must handle DragItem being null.
        /// </summary>
        public void ClearDragItem()
        {
            if (DragItem != null)
            {
                Destroy(DragItem);
                DragItem = null;
            }
        }

        /// <summary>
        /// Runs on every slot each frame. It first advances any tutorial step whose condition
        /// holds, then may start a speech bubble. Last, for a working cat whose building still has
        /// room for gold, it advances the payout timer and pays out when the timer reaches
        /// DEFAULT_GOLD_TIME.
        /// </summary>
        private void Update()
        {
            // Each tutorial step checks the current LeadPressCount and raises it by one, so a step
            // fires once even though every slot tests it in the same frame. Step 12 moves to 13
            // while a drag copy exists under ItemContent.
            if (MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.ItemContent.childCount != 0
                && MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().LeadPressCount == 12)
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().LeadPressCount = 13;
            }
            // Step 13 moves to 14 once the drag has ended (ItemContent is empty) and building 0
            // holds exactly one employee.
            if (MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.ItemContent.childCount == 0
                && MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().LeadPressCount == 13
                && SaveData.Instance.Buildings[0].EmployeeCount == 1)
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().LeadPressCount = 14;
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateTeach(MainGameViewHandler.TeachType.Normal, 14);
            }
            if(SaveData.Instance.Buildings[0].employeeInBuildingList.Count == 0
                && MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().LeadPressCount == 18)
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().LeadPressCount = 19;
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateTeach(MainGameViewHandler.TeachType.Normal, 19);
            }
            if(SaveData.Instance.Employees.Count == 3
                && MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().LeadPressCount == 19
                && MonoSingleton<UIManager>.Instance.GetHandler<NotificationViewHandler>().View.Panel_GetNewEmployee.active)
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().LeadPressCount = 20;
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateTeach(MainGameViewHandler.TeachType.Normal, 20);
            }
            // Step 21 waits until the first three slots under GridContent have their third child
            // inactive and no drag is in progress. GridContent must hold at least three children
            // with three children each, or GetChild throws.
            if (MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().LeadPressCount == 21
                && !MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.GridContent.GetChild(0).transform.GetChild(2).gameObject.active
                && !MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.GridContent.GetChild(1).transform.GetChild(2).gameObject.active
                && !MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.GridContent.GetChild(2).transform.GetChild(2).gameObject.active
                && MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.ItemContent.childCount == 0)
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().LeadPressCount = 22;
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateTeach(MainGameViewHandler.TeachType.Normal, 22);
            }
            // Random.Range(1f, 1000f) exceeds 999 with probability of about 1/999. At 60 frames
            // per second, a slot with a cat therefore speaks about every 17 seconds on average.
            if (UnityEngine.Random.Range(1f, 1000f) > 999f && !catSpeakingBubble.activeSelf && Container.HasData)
            {
                StartCoroutine(CatSpeaking());
            }
            if (!Container.HasData || !Container.IsWorking)
                return;
            // When the building's collected gold reaches maxGoldNum, the timer and dial stop until
            // MoneyCollectionList drops below that cap.
            if (SaveData.Instance.MoneyCollectionList[Container.BuildingIndex] >= SaveData.Instance.Buildings[Container.BuildingIndex].maxGoldNum)
                return;



            // During speed-up the timer counts double and the dial turns 720 degrees per second
            // instead of 360. In both modes the dial makes one turn per counted second.
            if (SaveData.Instance.SpeedUpTotalTime != 0)
            {
                GameTime += Time.deltaTime * 2;
                Min.gameObject.transform.Rotate(new Vector3(0, 0, -Time.deltaTime * 720));
            }
            else
            {
                GameTime += Time.deltaTime;
                Min.gameObject.transform.Rotate(new Vector3(0, 0, -Time.deltaTime * 360));
            }

            // On payout the dial rotation is set, the indicator pulses to 1.2 and back over 0.4 s,
            // and GameTime restarts at 0, which drops any overshoot past DEFAULT_GOLD_TIME.
            if (Container.IsWorking && GameTime >= GameDefines.DEFAULT_GOLD_TIME)
            {
                Min.gameObject.transform.rotation = new Quaternion(0, 0, 0, 0);
                Working.transform.DOScale(1.2f, .2f).OnComplete(() =>
                {
                    Working.transform.DOScale(1, .2f);
                });
                GameTime = 0;

                Number reward = Container.EpyData.Reward;
                // Buff 0 adds 10% of the base reward: a reward of 200 pays 220.
                if (SaveData.Instance.GetBuffList[0])
                {
                    reward += Container.EpyData.Reward * 0.1f;
                }

                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoneyCollection(reward, Container.BuildingIndex, Min.transform);
            }
        }

        /// <summary>
        /// Starts a drag from this slot. A press while another drag copy exists, or while the cat
        /// works, only plays one of five random sounds, and a press on an empty slot does nothing.
        /// Otherwise a copy of the cat is created under ItemContent, pops from scale 1.5 to 1 in
        /// 0.1 s and sits 70 units above the pointer. The slot's own cat stays hidden until
        /// InitState restores it.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.ItemContent.childCount != 0)
            {
                AudioController._instance.PlayMusic(UnityEngine.Random.Range(0, 5));
                return;
            }
            if (Container.IsWorking)
            {
                AudioController._instance.PlayMusic(UnityEngine.Random.Range(0, 5));
                return;
            }
            if (Container.HasData)
            {
                AudioController._instance.PlayMusic(UnityEngine.Random.Range(0, 5));
                DragItem = Instantiate(Resources.Load<GameObject>("Prefabs/UI/EmployeeFullCharacter"), MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.ItemContent);
                DragItem.transform.DOScale(1f, .1f).SetEase(Ease.OutBack).ChangeStartValue(1.5f);
                var tarImg = DragItem.transform.GetChild(0).GetComponent<Image>();
                var lv = Container.EpyData.Level;
                // Uses the same sprite naming as ShowArmature's non-reload path: level 4 loads
                // full04 and level 12 loads full12.
                if (lv > 0 && lv <= 9)
                {
                    tarImg.sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full0" + lv);
                }
                else if (lv <= GameDefines.DEFAULT_MAXLV && lv > 9)
                {
                    tarImg.sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + lv);
                }
                // A null camera converts screen points as a Screen Space Overlay canvas does.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.transform as RectTransform,
                eventData.position, null, out DragPos);
                DragItem.transform.localPosition = DragPos + new Vector2(0, 70);
                ShowArmature(false);
            }
        }

        /// <summary>
        /// Moves the drag copy with the pointer. pointerPress is the object the press started on,
        /// so target is the source slot. While this cat works, every drag event shows message 35
        /// and redraws the source.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            Grid target = eventData.pointerPress.GetComponent<Grid>();

            if (Container.IsWorking)
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[35].CodeString[SaveData.Instance.Language]);
                target.InitState();
                return;
            }

            if (DragItem != null)
            {
                RectTransformUtility.ScreenPointToLocalPointInRectangle(
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.transform as RectTransform,
                eventData.position, null, out DragPos);
                DragItem.transform.localPosition = DragPos + new Vector2(0, 70);
            }
        }

        /// <summary>
        /// Runs on the slot under the pointer when a drag ends, with the pressed slot as the
        /// source. Equal levels below DEFAULT_MAXLV merge into this slot and empty the source. Any
        /// other pair swaps contents, which also moves a cat into an empty slot. A working
        /// receiver, or equal levels already at the maximum, refuse the drop and redraw the source.
        /// An empty or working source ends the drop with no change.
        /// </summary>
        public void OnDrop(PointerEventData eventData)
        {
            if (eventData.pointerPress == null)
                return;
            Grid target = eventData.pointerPress.GetComponent<Grid>();
            // 放回自己的格子：不是合成
            if (target == null || target == this)
                return;

            if (Container.IsWorking)
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[35].CodeString[SaveData.Instance.Language]);
                target.InitState();
                return;
            }

            if (!target.Container.HasData)
                return;
            if (target.Container.IsWorking)
                return;
            if (Container.HasData && Container.EpyData.Level == target.Container.EpyData.Level)
            {
                if (Container.EpyData.Level < GameDefines.DEFAULT_MAXLV)
                {

                    // Takes the EmployeeDatas entry at the index equal to the current level (level
                    // 4 reads index 4), then clears the source so only one cat remains.
                    Container.SetData(SaveData.Instance.EmployeeDatas[Container.EpyData.Level]);
                    target.Container.Clear();


                    ShowComposeAni();
                    Invoke("CloseComposeAni", .7f);

                    // Must run after SetData so the flash uses the merged level.
                    ShowArmature(true, Container.EpyData.Level, true);

                    // Redrawing the source hides its image because its container is now empty.
                    target.InitState();
                    // Experience is the player level's Increase times the merged level: Increase
                    // 10 and level 5 give 50. SaveData.Instance.Level must be at least 1.
                    int exp = DataManager.LevelDatas[SaveData.Instance.Level - 1].Increase * Container.EpyData.Level;
                    MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateLevel(exp);

                    // A level higher than any reached before raises MaxEmployeeLevel by one, opens
                    // the gift box notification for it and vibrates if shaking is enabled.
                    if (Container.EpyData.Level > SaveData.Instance.MaxEmployeeLevel)
                    {
                        SaveData.Instance.MaxEmployeeLevel++;
                        MonoSingleton<UIManager>.Instance.GetHandler<GiftBoxViewHandler>().SetWhatsInBox("", SaveData.Instance.MaxEmployeeLevel);
                        MonoSingleton<UIManager>.Instance.GetHandler<GiftBoxViewHandler>().ShowGiftBoxView("NotificationView", NotificationType.GetNewEmployee);

                        if (MonoSingleton<GameManager>.Instance.boolShake)
                        {
                            Handheld.Vibrate();
                        }
                    }
                    #region 成就任务
                    //吃货
                    if (SaveData.Instance.AchievementList[0] < 2)
                    {
                        SaveData.Instance.AchievementList[0]++;
                    }
                    //闲云野鹤型
                    if (SaveData.Instance.AchievementList[1] < 5)
                    {
                        SaveData.Instance.AchievementList[1]++;
                    }
                    //铲屎官
                    if (SaveData.Instance.TaskList[2] < 2)
                    {
                        SaveData.Instance.TaskList[2]++;
                    }
                    // Higher maximum levels set achievement entries directly to fixed values,
                    // whatever their counters held.
                    if (SaveData.Instance.MaxEmployeeLevel > 2)
                    {
                        SaveData.Instance.AchievementList[0] = 2;
                    }
                    //魅力四射型
                    if (SaveData.Instance.MaxEmployeeLevel > 10)
                    {
                        SaveData.Instance.AchievementList[3] = 5;
                    }
                    //温婉可爱型
                    if (SaveData.Instance.MaxEmployeeLevel > 20)
                    {
                        SaveData.Instance.AchievementList[6] = 1;
                    }
                    //小野猫
                    if (SaveData.Instance.MaxEmployeeLevel > 30)
                    {
                        SaveData.Instance.AchievementList[5] = 2;
                    }
                    //世界喵（王喵-领主）
                    if (SaveData.Instance.MaxEmployeeLevel > 37)
                    {
                        SaveData.Instance.AchievementList[15] = 1;
                    }
                    #endregion


                }
                else
                {
                    // Equal levels at DEFAULT_MAXLV cannot merge, so the source is redrawn to show
                    // its cat again.
                    target.InitState();
                    return;
                }
            }
            else
            {
                // Swap: this slot takes the source's data by direct assignment, and the source
                // gets this slot's old data, or is cleared if this slot was empty. Both slots are
                // then redrawn.
                EmployeeData tempData = Container.EpyData;
                Container.EpyData = target.Container.EpyData;
                if (tempData != null)
                {
                    target.Container.SetData(tempData);
                }
                else
                {
                    target.Container.Clear();
                }

                InitState();
                target.InitState();
            }
        }

        /// <summary>
        /// A click on a working cat takes it out of its building. A click on an idle slot only
        /// drops the drag copy and redraws the slot.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (Container.IsWorking)
            {
                // InitState runs while IsWorking is still true, so it re-applies the working
                // state; Work(false) below then turns it off.
                InitState();

                // The three building lists run in parallel and must stay aligned, so the index is
                // found, comparing with ==, before Remove runs. The cat must be in
                // employeeInBuildingList, because an index of -1 makes RemoveAt throw.
                int removeIndex = SaveData.Instance.Buildings[Container.BuildingIndex].employeeInBuildingList.FindIndex(item => item == Container.EpyData);

                SaveData.Instance.Buildings[Container.BuildingIndex].employeeInBuildingList.Remove(Container.EpyData);
                SaveData.Instance.Buildings[Container.BuildingIndex].indexList.RemoveAt(removeIndex);
                SaveData.Instance.Buildings[Container.BuildingIndex].idList.RemoveAt(removeIndex);

                SaveData.Instance.Buildings[Container.BuildingIndex].EmployeeCount--;
                // When the building becomes empty, it stops working and its progress bar is
                // hidden.
                if (SaveData.Instance.Buildings[Container.BuildingIndex].employeeInBuildingList.Count == 0)
                {
                    SaveData.Instance.Buildings[Container.BuildingIndex].IsWork = false;
                    view.progressBars[Container.BuildingIndex].transform.parent.gameObject.SetActive(false);
                }
                SetCarColor(Color.white);
                Work(false);

                // Cleared only after every use of the old building index above.
                Container.BuildingIndex = -1;

                // Refreshes each building's button: all its children are hidden, then the first
                // EmployeeMaxCount workplace markers and the first EmployeeCount worker markers
                // are shown again.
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
            else
            {
                ClearDragItem();
                InitState();
            }
        }

        /// <summary>
        /// Every release destroys the drag copy. A release outside GridContent redraws this slot to
        /// show its cat again; a release inside GridContent leaves the redraw out here.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            ClearDragItem();
            if (!RectTransformUtility.RectangleContainsScreenPoint(MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.GridContent as RectTransform, eventData.position, Camera.main))
            {
                InitState();
            }
        }
        /// <summary>
        /// Tints the cat image; OnPointerClick resets it to white when the cat leaves its building.
        /// </summary>
        public void SetCarColor(Color col)
        {
            catImage.color = col;
        }

}
