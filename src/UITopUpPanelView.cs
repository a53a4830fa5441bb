/*
 * Gift package panel whose close button calls OnClickClose_GiftPackageView, which the owner must
 * assign before the button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITopUpPanelView : UIBase
{
    public OrderCallback OnClickClose_GiftPackageView;
    public GameObject Panel_GiftPackageView;
    public Button btn_Close_GiftPackageView;
    void Start()
    {
        btn_Close_GiftPackageView.onClick.AddListener(BackPanel);
    }
    void Update()
    {
        
    }
	
    
    public void BackPanel()
    {
        OnClickClose_GiftPackageView();
    }
}
