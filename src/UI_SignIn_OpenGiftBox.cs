using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UI_SignIn_OpenGiftBox : UIBase
{
    Text moneyAdd;
    Text staminaAdd;
    Text heartAdd;
    int curIndex;

    int money;
    int staminaVal;
    int hotHeartVal;

    /// <summary>
    /// Waits two seconds and then enables the Button on the child named "BackButton", which keeps
    /// the view open until then.
    /// </summary>
    IEnumerator EnableClose()
    {
        yield return new WaitForSeconds(2);
        transform.Find("BackButton").GetComponent<Button>().enabled = true;
    }
}
