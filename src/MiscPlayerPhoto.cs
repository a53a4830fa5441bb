/*
 * Lets an avatar choice set the profile picture and close the picker.
 */
using UnityEngine;
using UnityEngine.UI;
public class MiscPlayerPhoto : MonoBehaviour
{

    Sprite photo;
    UIProfileView profileView;
    /// <summary>
    /// Caches this object's sprite and the profile view. ProfileViewHandler must already be
    /// registered when Start runs.
    /// </summary>
    void Start()
    {
        profileView = MonoSingleton<UIManager>.Instance.GetHandler<ProfileViewHandler>().View;
        photo = transform.GetComponent<Image>().sprite;
    }

    /// <summary>
    /// 更改头像
    /// </summary>
    public void ChangePhoto()
    {
        // Copies the sprite that was cached in Start, so later changes to this Image are not
        // picked up.
        profileView.photoDisplay.sprite = photo;
        profileView.photoView.SetActive(false);
    }
}
