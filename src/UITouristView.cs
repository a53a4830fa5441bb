/*
 * Moves a tourist figure leftwards across the screen and forwards clicks on it to OnClickTourist.
 */
using UnityEngine.UI;
using UnityEngine;
public class UITouristView : UIBase  
{
    /// <summary>
    /// 游客相关
    /// </summary>
    public OrderCallback OnClickTourist;
    public Button btn_Tourist;
    public GameObject go_Tourist;
    float exitTime;
    Vector3 forward;
    public void OnEnable()
    {
        //预先设置在屏幕上游客的位置
        go_Tourist.transform.localPosition = new Vector3(1400,-600,0);
        exitTime = 0.0f;
    }
    public void Start()
    {
        btn_Tourist.onClick.AddListener(Tourist);
    }

    private void Update()
    {
        forward = new Vector3(-1,0);
        //计时器：赋于游客寿命~
        exitTime += Time.deltaTime;
        //游客向左走
        go_Tourist.transform.Translate(forward);
        // Translate moves the figure one unit per frame, so its speed follows the frame rate;
        // after 120 seconds of accumulated time it jumps back to x 1400, the same start spot
        // OnEnable sets.
        if (exitTime > 120)
        {    
            exitTime = 0;
            go_Tourist.transform.localPosition = new Vector3(1400, -600, 0);

        }
    }

    public void Tourist()
    {
        OnClickTourist();
    }
    
}
