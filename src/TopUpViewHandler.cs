/*
 * Handles the shop screen. It opens the roulette or the top-up panel through ChangeUI, closes
 * itself on back, and keeps the saved heart total and its label in step.
 */
using UnityEngine;
using DG.Tweening;
public class TopUpViewHandler : UIHandler
{
    public UITopUpView View;
    public Transform TopUpPanel;

    public TopUpViewHandler(UIBase component) : base(component)
    {
        View = (UITopUpView)component;
        View.OnClickRoulette = OnClickRoulette;
        View.OnClickBack = OnClickBack;
        View.OnClickTopUp = OnClickTopUp;
    }

    void Start()
    {

    }

    void Update()
    {

    }



    void OnClickRoulette()
    {
        AudioController._instance.PlayMusic(5);
        // Switches to the roulette screen and plays the click sound first.
        View.ChangeUI("RouletteView", false);
        int i = Random.Range(0, 2);

    }

    public void OnClickBack()
    {
        View.Close();
    }

    public void OnClickTopUp()
    {
        View.ChangeUI("TopUpPanelView", false);
    }

    /// <summary>
    /// Adds num to or subtracts it from SaveData's Heart. Any other mode leaves Heart unchanged but
    /// still refreshes the label.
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
        // The label is set to 1.2 scale and then tweened back to 1 over 0.2 seconds, which gives a
        // short pop on every change.
        View.TopUpHeartAllText.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        View.TopUpHeartAllText.transform.DOScale(Vector3.one, 0.2f);
        View.TopUpHeartAllText.text = SaveData.Instance.Heart.ToString();
    }

}
