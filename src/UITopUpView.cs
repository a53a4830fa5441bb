/*
 * Top-up screen that forwards back, roulette and top-up clicks to owner-assigned callbacks and
 * runs four independent timers each frame. One shows a three-day countdown measured from
 * application start. The other three count down once per second from the Inspector values
 * CountDownTime, CountDownTime1 and CountDownTime2, and only the first of them reveals
 * Unlock_10Min when it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITopUpView : UIBase
{
    public OrderCallback OnClickRoulette;
    public OrderCallback OnClickBack;
    public OrderCallback OnClickTopUp;
    public OrderCallback OnClickUnclock_10M;

    public Button btn_TopUp;
    public Button btn_Roulette;
    public Text TopUpGoldAllText;
    public Text TopUpHeartAllText;
    public Button btn_Back;
    public Text timeLab;
    private int initSeconds;
    private int nowSeconds;
    public float CountDownTime; //设定的倒计时~
    /// <summary>  
    /// 秒  
    /// </summary>  
    private float sec;
    /// <summary>  
    /// 秒 （定时器）  
    /// </summary>  
    private float sec_timer;

    public Text GameCountTimeText;



    public float CountDownTime1; //设定的倒计时~
    /// <summary>  
    /// 秒  
    /// </summary>  
    private float sec1;
    /// <summary>  
    /// 秒 （定时器）  
    /// </summary>  
    private float sec_timer1;

    public Text GameCountTimeText1;

    public float CountDownTime2; //设定的倒计时~
    /// <summary>  
    /// 秒  
    /// </summary>  
    private float sec2;
    /// <summary>  
    /// 秒 （定时器）  
    /// </summary>  
    private float sec_timer2;
    public Text GameCountTimeText2;

    public GameObject Unlock_10Min;
    
    public void Start()
    {
        btn_Back.onClick.AddListener(Back);
        btn_Roulette.onClick.AddListener(Roulette);
        btn_TopUp.onClick.AddListener(TopUp);
        // Three days in seconds: 3*24*60*60 = 259200, shown as 72:00:00 because hours are not
        // wrapped at 24.
        initSeconds = 3 * 24 * 60 * 60;
        nowSeconds = initSeconds;
        
        ConverToTimeStr(nowSeconds);
        //初始化时间
        sec = CountDownTime;
        sec1 = CountDownTime1;
        sec2 = CountDownTime2;
        Unlock_10Min.SetActive(false);
    }

    private void Update()
    {
        //得到现在的时间
        int time = (int) Time.realtimeSinceStartup;
        //开始的时间-现在的时间等于剩余时间
        nowSeconds = initSeconds - time;
        // Time.realtimeSinceStartup counts from application launch, so the remaining time keeps
        // falling while this view is closed and does not restart when it reopens.
        timeLab.text =  ConverToTimeStr(nowSeconds);
        sec_timer += Time.deltaTime;
        // sec_timer collects frame time and is set back to zero on each tick, so any fraction over
        // one second is dropped.
        if ((int)sec_timer >= 1 && sec > 0)
        {
            sec_timer = 0;
            sec--;
            
            //整数型倒计时。用于界面显示~
            GameCountTimeText.text = (int)(sec / 60) + "：" + string.Format("{0:00}", sec % 60);
            // The check follows the decrement, so Unlock_10Min appears on the tick that takes sec
            // from 1 to 0.
            if (sec == 0)
            {
                //显示~
                Unlock_10Min.SetActive(true);

                Debug.Log("时间到啦！！解锁啦！！");
            }
        }
    
        
        sec_timer1 += Time.deltaTime;
        if ((int)sec_timer1 >= 1 && sec1 > 0)
        {
            sec_timer1 = 0;
            sec1--;
        
            //整数型倒计时。用于界面显示~
            GameCountTimeText1.text = (int)(sec1 / 60) + "：" + string.Format("{0:00}", sec1 % 60);
        }
        
        
        sec_timer2 += Time.deltaTime;
        if ((int)sec_timer2 >= 1 && sec2 > 0)
        {
            sec_timer2 = 0;
            sec2--;
        
            //整数型倒计时。用于界面显示~
            GameCountTimeText2.text = (int)(sec2 / 60) + "：" + string.Format("{0:00}", sec2 % 60);
        }
    }
    
    string ConverToTimeStr(int sec)
    {
        // Splits whole seconds into hours, minutes and seconds, e.g. 90061 gives 25, 1 and 1,
        // formatted as 25:01:01.
        var hour = sec / 3600;
        var minute = (sec - hour * 3600) / 60;
        var second = sec % 60;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
    }
    public void Roulette()
    {
        Debug.Log("shenmehui");
        OnClickRoulette();
    }

    public void Back()
    {
        Debug.Log("shenmehui");
        OnClickBack();
    }

    public void TopUp()
    {
        OnClickTopUp();
    }
}
