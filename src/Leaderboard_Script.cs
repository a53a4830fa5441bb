/*
 * Builds a leaderboard of 40 generated rivals plus the player, listed as 我 with a fixed 1000
 * points. Leaderboard_Script restores or creates each rival's flag index, name and points in
 * PlayerPrefs, so the same rivals reappear on later runs, then sorts all points highest first and
 * spawns one InformtionScript row per entry under GeneratePos. A rival row enables its buy-out
 * button only below the SaveData.Instance.MaxEmployeeLevel value, and a buy-out is stored under
 * the rival's name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// One leaderboard row. Set_IntegralData must run before Start, which holds because the spawner
/// calls it right after Instantiate and Unity runs Start only after that call returns; Start then
/// reads ThisName and ThisGold to set up the buy-out button.
/// </summary>
public class InformtionScript : MonoBehaviour
{
    public Text text_Name;
    public Text text_integral;
    private Image BgSprite;
    public Button Btn_Challenge;
    private float ThisGold;
    private string ThisName;
    public Text text_Victory;
    public bool IsType; //true是玩家
    public AnimationClip AnimLenth;

    public Image Sprites;

    void Start()
    {
        // Rows marked IsType (the player's own panel) get no button logic; the player's row in the
        // list, named 我, hides its button instead.
        if (!IsType)
        {
            IsChallengeBtn(SaveData.Instance.MaxEmployeeLevel);
            if (ThisName == "我") {
                Btn_Challenge.gameObject.SetActive(false);
                return;
            }
            // A stored 已收购 under the rival's name marks a buy-out from an earlier run, so the row
            // is drawn as bought; the listener is still added, but the button is not interactable.
            if (PlayerPrefs.GetString(ThisName) == "已收购") {
                Acquisition();
            }
            Btn_Challenge.onClick.AddListener(Challenge);
        }
    }

    /// <summary>
    /// 设置收购后状态,直接使用
    /// </summary>
    private void Acquisition()
    {
        //点击无法使用
        Btn_Challenge.interactable = false;
        Btn_Challenge.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetString(ThisName);
        Btn_Challenge.transform.GetChild(0).GetComponent<Text>().color = new Color(0, 255, 255, 255);
    }

    /// <summary>
    /// 设置文字
    /// </summary>
    /// <param name="_name">名称</param>
    /// <param name="_integral">积分</param>
    public void Set_IntegralData(string _name, string _integral)
    {
        text_Name.text = _name;
        text_integral.text = _integral;
        // float.Parse throws on non-numeric text; the spawner always passes an integer converted
        // to a string, such as 45210.
        ThisGold = float.Parse(_integral);
        ThisName = _name;
    }

    /// <summary>
    /// 判断按钮是否可点击
    /// </summary>
    /// <param name="_Money"></param>
    public void IsChallengeBtn(float _Money)
    {
        if (IsType) return;
        // A rival at or above the threshold cannot be challenged: with a threshold of 5000, a
        // rival at 5000 gets a disabled button with a recoloured label, one at 4999 an active
        // button.
        if (ThisGold >= _Money)
        {
            Btn_Challenge.interactable = false;
            Btn_Challenge.transform.GetChild(0).GetComponent<Text>().color = new Color(118 / 255f, 113 / 255f, 113 / 255f);
        }
        else
        {
            Btn_Challenge.interactable = true;
        }
    }
    /// <summary>
    /// 挑战按钮
    /// </summary>
    public void Challenge()
    {
        // The victory text is cloned at its own position and moved under the row's fourth
        // ancestor, so this depends on that exact hierarchy depth; the coroutine destroys it after
        // AnimLenth.length seconds.
        Text Copy_VictoryText = Instantiate(text_Victory, text_Victory.transform.position, Quaternion.identity);
        Copy_VictoryText.transform.SetParent(transform.parent.parent.parent.parent);
        Copy_VictoryText.gameObject.SetActive(true);
        StartCoroutine(VictoryText_Move(Copy_VictoryText.transform));

        // The buy-out is saved under the rival's name before the row is updated, so Start restores
        // it on the next run.
        PlayerPrefs.SetString(ThisName, "已收购");
        PlayerPrefs.Save();
        Acquisition();
    }
    /// <summary>
    /// 获得资产的文本动画
    /// </summary>
    /// <param name="_victoryText"></param>
    /// <returns></returns>
    private IEnumerator VictoryText_Move(Transform _victoryText)
    {
        // After Destroy the Transform compares equal to null once Unity has removed the object, so
        // a later pass takes the else branch and ends the loop.
        while (true)
        {
            if (_victoryText != null)
            {
                yield return new WaitForSeconds(AnimLenth.length);
                Destroy(_victoryText.gameObject);
                yield return 0;
            }
            else
            {
                StopCoroutine(VictoryText_Move(_victoryText));
                yield break;
            }
        }
        
    }
}

public class Leaderboard_Script : MonoBehaviour
{
    private string RandomNameKey = "Random_Name_";
    private string RandomGoldKey = "Random_Gold_";
    public GameObject GenerateObj;
    public Transform GeneratePos;
    public Dictionary<string, float> RandomName_Gold=new Dictionary<string, float>();
    public Dictionary<string,Sprite> Name_National_flagNumber=new Dictionary<string, Sprite>();
    private float posX;
    public List<InformtionScript> RankingsList;
    public List<float> GoldList;
    private int Rankings;
    public Sprite[] national_flag;  //国旗~
    public List<int> RandomNumberList=new List<int>();
    public List<int> SpriteNumberList;
    private bool isSprite =false;
    public InformtionScript PlayerInformtion;
    void Start()
    {
        posX = GeneratePos.localPosition.x;
        for (int i = 0; i < 40; i++)
        {
            RandomNumberList.Add(i);
        }

        // Any non-empty IsSptite value makes Start read back the 40 National_flagCount_ indices;
        // an empty or missing one draws and saves new indices, which RandomPlayer then reads.
        if (PlayerPrefs.GetString("IsSptite") != "")
        {
            isSprite = true;
            for (int i = 0; i < RandomNumberList.Count; i++)
            {
                SpriteNumberList.Add(PlayerPrefs.GetInt("National_flagCount_" + i));
            }
        }
        else
        {
            isSprite = false;
            RandomSpriteIndex();
        }

        RandomPlayer();
        //接受字典数据
        for (int i = 0; i < RandomName_Gold.Count; i++)
        {
            GoldList.Add(RandomName_Gold.ElementAt(i).Value);
        }

        // Negating CompareTo sorts points highest first, e.g. 1000, 45210, 2300 become 45210,
        // 2300, 1000.
        GoldList.Sort((x, y) =>
        {
            return -x.CompareTo(y);
        });

        //按顺序添加排行榜名称、积分
        for (int i = 0; i < GoldList.Count; i++)
        {
            // Each sorted value is mapped back to its name through Getkeys; the player's position,
            // counted from 1, becomes Rankings, so in the example above the player ranks 3. The
            // player's flag comes from the saved PlayerSprite index, not the dictionary.
            if (Getkeys(GoldList[i]) == "我") {
                Rankings =  i + 1;
                GenerateLeaderboard(Getkeys(GoldList[i]), ((int)GoldList[i]).ToString(), national_flag[PlayerPrefs.GetInt("PlayerSprite")]);    
            }
            else
            {
                GenerateLeaderboard(Getkeys(GoldList[i]),((int)GoldList[i]).ToString(),Name_National_flagNumber[Getkeys(GoldList[i])]);
            }
        }

        // Children 2 and 3 of the player panel must be the rank Text and the flag Image; with
        // another child order GetComponent returns null.
        PlayerInformtion.gameObject.transform.GetChild(2).GetComponent<Text>().text = "排名:" + Rankings.ToString();
        PlayerInformtion.gameObject.transform.GetChild(3).GetComponent<Image>().sprite = national_flag[PlayerPrefs.GetInt("PlayerSprite")];
    }
    /// <summary>
    /// 根据字典的值Key值
    /// </summary>
    /// <param name="_value">value</param>
    /// <returns></returns>
    public string Getkeys(float _value){
        foreach (var item in RandomName_Gold)
        {
            if (item.Value.Equals(_value))
            {
                return item.Key;
            }
        }
        return null;
    }

    /// <summary>
    /// Same reverse lookup over the name-to-flag dictionary.
    /// </summary>
    public string Getkeys(Sprite _sprite){
        foreach (var item in Name_National_flagNumber)
        {
            if (item.Value.Equals(_sprite))
            {
                return item.Key;
            }
        }
        return null;
    }

    /// <summary>
    /// 取名
    /// </summary>
    public void RandomPlayer()
    {
        // The player is always 我 with 1000 points. When Random_Name_0 exists, rivals are restored
        // from saved keys, skipping names already present or points not above zero; otherwise 40
        // rivals are generated from the National_flagCount_ indices and saved, and the player's
        // flag index is drawn and stored.
        RandomName_Gold.Add("我",1000.0f);
        PlayerInformtion.Set_IntegralData("我","1000");
        if (PlayerPrefs.GetString(RandomNameKey + 0) != "")
        {
            for (int i = 0; i < 40; i++)
            {
                // Dictionary.Add throws on a repeated key, so this restore relies on the saved
                // names being distinct, which the generating loop below ensures.
                Name_National_flagNumber.Add(PlayerPrefs.GetString(RandomNameKey+i), national_flag[PlayerPrefs.GetInt("National_SpriteIndex_"+i)]);
            }
            for (int i = 0; i < 40; i++)
            {
                if (!RandomName_Gold.ContainsKey(PlayerPrefs.GetString(RandomNameKey + i))
                    && PlayerPrefs.GetInt(RandomGoldKey + i) > 0)
                {
                    RandomName_Gold.Add(PlayerPrefs.GetString(RandomNameKey + i), PlayerPrefs.GetInt(RandomGoldKey + i));
                }
            }
        }
        else
        {
            for (int i = 0; i < 40; i++)
            {
                //先按国籍随机名称
                string _RandomString = "";
                // Flag index 4 picks Japanese names and 2 Chinese names; every other index uses
                // English names.
                if (PlayerPrefs.GetInt("National_flagCount_" + i) == 4)
                {
                    _RandomString = Random_Name_JaPan();
                }
                else if (PlayerPrefs.GetInt("National_flagCount_" + i) == 2)
                {
                    _RandomString = Random_Name_Chinese();
                }
                else
                {
                    _RandomString = Random_Name_English();
                }
                while (true)
                {
                    // Random.Range with int bounds excludes the upper one, so points fall in 1000
                    // to 99999; a new value is drawn on each attempt.
                    int _GoldNumber = Random.Range(1000, 100000);
                    // RandomName_Gold already holds 我 with 1000, so no rival can take the player's
                    // name or points; a clash of name or points draws a fresh name of the same
                    // nationality and retries, so each points value maps back to one name.
                    if (!RandomName_Gold.ContainsKey(_RandomString) && !RandomName_Gold.ContainsValue(_GoldNumber))
                    {
                        Name_National_flagNumber.Add(_RandomString, national_flag[PlayerPrefs.GetInt("National_flagCount_" + i)]);
                        RandomName_Gold.Add(_RandomString, _GoldNumber);
                        PlayerPrefs.SetString(RandomNameKey + i, _RandomString);
                        PlayerPrefs.SetInt(RandomGoldKey + i, _GoldNumber);

                        PlayerPrefs.SetString("National_Name_" + i, _RandomString);
                        // The flag index is copied to National_SpriteIndex_, the key the restore
                        // branch reads.
                        PlayerPrefs.SetInt("National_SpriteIndex_" + i,PlayerPrefs.GetInt("National_flagCount_" + i));
                        break;
                    }
                    else
                    {
                        //重新随机名称~
                        if (PlayerPrefs.GetInt("National_flagCount_" + i) == 4)
                        {
                            _RandomString = Random_Name_JaPan();
                        }
                        else if (PlayerPrefs.GetInt("National_flagCount_" + i) == 2)
                        {
                            _RandomString = Random_Name_Chinese();
                        }
                        else
                        {
                            _RandomString = Random_Name_English();
                        }
                    }
                }
            }

            PlayerPrefs.Save();

            // The player's flag is drawn from all of national_flag and saved as PlayerSprite for
            // later runs.
            int playerSpriteNumber = Random.Range(0, national_flag.Length);
            Name_National_flagNumber.Add("我", national_flag[playerSpriteNumber]);
            PlayerPrefs.SetInt("PlayerSprite", playerSpriteNumber);
            PlayerPrefs.Save();
        }

    }
    
    /// <summary>
    /// 中国名字
    /// </summary>
    /// <returns></returns>
    string Random_Name_Chinese()
    {
        string[] surenames ={"赵","郭","徐","许","张","沈","王",
            "季","郑","王","冯","程","韩","朱","秦","祝","丁","范",
            "曹","蔡","白"
        };
        string names ="金风龙海明刚四三二一梅儒乐成月悦坤福雷程备玉羽飞罗超中忠筱若湘玥媱汐瑄羽霏影沫燕泠梓言斓璃落矞琅湛露浅采然流梦溪墨染冰绡舞野凝纱菡弈宸烨岚漠庭城途伯弘枭律哲凌沙辞汉恺斯烟暘寒离尘崖伞泽扬赫穆独绝轩";
       string name ="";
        // Random.Range(2, 4) yields 2 or 3: a surname plus one or two characters from names.
        int usernameLen = Random.Range(2, 4);  //假如Random.Range 的参数都为int 则产生的随机数为int 不包括参数2的。
        if (usernameLen == 2)
        {
            name = surenames[Random.Range(0, surenames.Length)] + names[Random.Range(0, names.Length)];
        }
        else if (usernameLen == 3)
        {
            name = surenames[Random.Range(0, surenames.Length)] + names[Random.Range(0, names.Length)] + names[Random.Range(0, names.Length)];
        }

        return name;
    }
    /// <summary>
    /// 国外名字
    /// </summary>
    /// <returns></returns>
    string Random_Name_English()
    {
        string[] surenames ={"Smith","Jones","Williams","Brown",
            "Taylor","Davis","Wilson","Evans","Thomas","Johnson","Lucilius","Macara","Payten","lacie","easton","Robinson","Lee","White","Garcia","Hall","Churchill",
        };
        string[] names ={"carl","jim","long","mak","dick","chris","four","three","two","one","nelson","Ru"," Le","gabrielle","hillary","conner","brooke","jordon"," brianna"," jodie"," trudy"," jordana","julian","clarence","carter","hayden"," lockie","aubrey","leo","kaleb","leroy","bryce","emmanuel","cliff","umbrella","leonel","jonathon"
        };

        string name ="";
        // Same length rule: a surname followed by one or two given names, joined with no
        // separator.
        int usernameLen = Random.Range(2, 4);  //假如Random.Range 的参数都为int 则产生的随机数为int 不包括参数2的。
        if (usernameLen == 2)
        {
            name = surenames[Random.Range(0, surenames.Length)]+ names[Random.Range(0, names.Length)];
        }
        else if (usernameLen == 3)
        {
            name = surenames[Random.Range(0, surenames.Length)] + names[Random.Range(0, names.Length)] + names[Random.Range(0, names.Length)];
        }

        return name;
    }
    /// <summary>
    /// 日本名称
    /// </summary>
    /// <returns></returns>
    string Random_Name_JaPan()
    {
        string[] surenames ={"鹤田","香取","野泽"," 麻生"," 小田切"," 稻垣"
            ,"木村","中居","濑户","山下","酒井","松本","石田","柴崎","藤原","福山","江口","唐泽","长泽","椎名"," 武田"," 沼田","源","伊藤","喜多"
        };
        string[] names ={"一郎","二郎","三郎","四郎","松上","士郎","五郎","三田","本田","金田"," 河上","川下"," 龟田","三本","渡边","高桥","小林","中村"," 坊子","键一"
        };
        string name ="";
        int usernameLen = Random.Range(2, 4);  //假如Random.Range 的参数都为int 则产生的随机数为int 不包括参数2的。
        if (usernameLen == 2)
        {
            name = surenames[Random.Range(0, surenames.Length)]+ names[Random.Range(0, names.Length)];
        }
        else if (usernameLen == 3)
        {
            name = surenames[Random.Range(0, surenames.Length)] + names[Random.Range(0, names.Length)] + names[Random.Range(0, names.Length)];
        }

        return name;
    }

    // Update is called once per frame
    void Update()
    {
        // Pins the row container's x to its starting value every frame while leaving y free, so
        // the list can only shift vertically.
        GeneratePos.transform.localPosition = new Vector2(posX, GeneratePos.localPosition.y);
    }

    /// <summary>
    /// 生成
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_integral"></param>
    private void GenerateLeaderboard(string _name, string _integral,Sprite sprite)
    {
        // Rows are created in call order under GeneratePos, so calling this in sorted order makes
        // the child order match the ranking.
        var _row = Instantiate(GenerateObj, GeneratePos).GetComponent<InformtionScript>();
        _row.Set_IntegralData(_name, _integral);
        _row.gameObject.SetActive(true);

        if (_name != "我")
        {
            _row.Sprites.sprite = sprite;
        }
        else
        {
            // The player's row hides its flag by making the image fully transparent instead of
            // assigning a sprite.
            _row.Sprites.color = new Color(0, 0, 0, 0);
        };
    }

    public void RandomSpriteIndex()
    {
        // Draws a flag index for each of the 40 rivals, appends it to SpriteNumberList and saves
        // it under National_flagCount_ with the list's last index, saving PlayerPrefs after every
        // entry.
        for (int i = 0; i < 40; i++)
        {
            int randomNumber = UnityEngine.Random.Range(0, national_flag.Length);
            SpriteNumberList.Add(randomNumber);
            PlayerPrefs.SetInt("National_flagCount_"+(SpriteNumberList.Count-1),randomNumber);
            PlayerPrefs.Save();
        }
    }
}
