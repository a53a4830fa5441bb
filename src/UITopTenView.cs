/*
 * A UIBase view whose Start wires its close button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITopTenView : UIBase
{
    public Button btn_Close;

    void Start()
    {
        btn_Close.onClick.AddListener(Close);
    }

  
    void Update()
    {
        
    }
}
