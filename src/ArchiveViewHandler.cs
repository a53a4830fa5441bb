/*
 * Fills the archive grids with one entry per employee slot and handles the gift button. Every grid
 * is cleared first. Grids below MaxEmployeeLevel then get a full-character picture chosen by that
 * employee's saved level, and the rest get a placeholder. Unlocked slots hide their name object
 * and show their description.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Object = UnityEngine.Object;

public class ArchiveViewHandler : UIHandler
{
    public UIArchiveView View;

    public ArchiveViewHandler(UIBase component) : base(component)
    {
        View = component as UIArchiveView;
        View.OnClickBack = OnClickBack;
        View.OnClickGift = OnClickGift;
        UpdateAllArchive();
    }

    public void OnClickGift()
    {
        // The check reads the displayed cat-number text, not a saved value. Only the exact string
        // "7" adds money and shows message 39; anything else shows message 40.
        if (View.text_CatNumber.text == "7")
        {
            UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(new Number("8888888888"), OperationMode.Add);
            UIManager.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[39].CodeString[SaveData.Instance.Language] + "：" + new Number("8888888888"));
        }
        else
        {
            UIManager.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[40].CodeString[SaveData.Instance.Language]);
        }

    }

    private void OnClickBack()
    {
        AudioController._instance.PlayMusic(5);

        View.Bg.DOColor(Color.clear, 0.4f);
        View.btn_Back.transform.DOLocalMoveY(-1600, 0.4f).SetEase(Ease.InBack);
        View.ArchivePanel.DOLocalMoveY(2000, 0.4f).SetEase(Ease.InBack).OnComplete(() =>
      {
          View.Close();
      });
    }

    public void UpdateAllArchive()
    {
        for (int i = 0; i < View.ArchiveGrids.Count; i++)
        {
            for (int j = 0; j < View.ArchiveGrids[i].transform.childCount; j++)
            {
                Object.Destroy(View.ArchiveGrids[i].transform.GetChild(j).gameObject);
            }
        }
        for (int i = 0; i < View.ArchiveGrids.Count; i++)
        {
            // A grid index below MaxEmployeeLevel counts as unlocked: MaxEmployeeLevel 3 fills
            // grids 0, 1 and 2 with characters.
            if (i < SaveData.Instance.MaxEmployeeLevel)
            {
                GameObject fullCharacter = Object.Instantiate(View.EmployeeFullCharacter, View.ArchiveGrids[i].transform);
                int level = SaveData.Instance.EmployeeDatas[i].Level;
                // Levels 1 to 9 are zero-padded in the sprite name, so level 4 loads "full04" and
                // level 12 loads "full12". Levels outside 1..DEFAULT_MAXLV leave the prefab's
                // sprite.
                if (level > 0 && level <= 9)
                {
                    fullCharacter.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full0" + level);
                }
                else if (level <= GameDefines.DEFAULT_MAXLV && level > 9)
                {
                    fullCharacter.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + level);
                }
            }
            else
            {
                Object.Instantiate(View.NothaveEmployeeItem, View.ArchiveGrids[i].transform);
            }
        }
        // ArchiveNoName and ArchiveDes must each hold at least MaxEmployeeLevel entries, or
        // indexing throws.
        for (int i = 0; i < SaveData.Instance.MaxEmployeeLevel; i++)
        {
            View.ArchiveNoName[i].SetActive(false);
            View.ArchiveDes[i].SetActive(true);
        }

    }


}
