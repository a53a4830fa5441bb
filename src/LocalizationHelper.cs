/*
 * At start, this replaces the dropdown's options with one entry per flag sprite, each showing the
 * sprite as its image and a label taken from the sprite's name.
 */
using System.Collections.Generic;
using UnityEngine;

using UIDropdown = UnityEngine.UI.Dropdown;

public class LocalizationHelper : MonoBehaviour
{
    [Tooltip("The drop down box to populate with flags")]
    public UIDropdown dropDown;
    
    [Tooltip("The flags of the languages that our game supports")]
    public Sprite[] flags;

    private void Start()
    {
        dropDown.ClearOptions();

        List<UIDropdown.OptionData> flagsList = new List<UIDropdown.OptionData>();
        foreach (Sprite flag in flags)
        {
            string flagName = flag.name;

            // Only the text before the first dot is dropped, so 01.English becomes English and
            // a.b.c becomes b.c. A name without a dot is used whole.
            int firstDotIndex = flag.name.IndexOf('.');
            if (firstDotIndex >= 0)
            {
                flagName = flagName.Substring(firstDotIndex + 1);
            }

            UIDropdown.OptionData optionData = new UIDropdown.OptionData(flagName, flag);
            flagsList.Add(optionData);
        }
        dropDown.AddOptions(flagsList);
    }
}
