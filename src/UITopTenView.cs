/*
 * A UIBase view with empty Start and Update, adding no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITopTenView : UIBase
{
    void Start()
    {
      
    }

  
    void Update()
    {
        
    }
}
