/*
 * Shows a toast. ShowMessage stops running tweens, resets the panel to the origin at full opacity,
 * holds it there, then drifts it up and fades it out before closing the view.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MessageViewHandler : UIHandler
{
    public UIMessageView View;

    private CanvasGroup canvasGroup;
    private Text messageText;

    public MessageViewHandler(UIBase component) : base(component)
    {
        View = component as UIMessageView;

        canvasGroup = View.MessagePanel.GetComponent<CanvasGroup>();

        messageText = View.MessagePanel.GetChild(0).GetComponent<Text>();
    }

    public void ShowMessage(string msg)
    {
        canvasGroup.DOKill();
        View.MessagePanel.DOKill();
        UIManager.Instance.ShowUI("MessageView");
        messageText.text = msg;
        View.MessagePanel.localPosition = new Vector3(0, 0, 0);
        canvasGroup.alpha = 1;

        // Tweening X from 0 to 0 only acts as a 3 s hold. The rise takes 1 s and the fade 2 s, so
        // the view closes about 5 s after the call.
        View.MessagePanel.DOLocalMoveX(0, 3).OnComplete(() => 
        {
            View.MessagePanel.DOLocalMoveY(900, 1);
            canvasGroup.DOFade(0, 2).OnComplete(() =>
            {
                View.Close();
            });
        });
    }
}
