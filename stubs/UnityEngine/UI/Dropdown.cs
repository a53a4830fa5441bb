// Stand-in for UnityEngine.UI.Dropdown (Unity UI): the list of options (no popup is shown).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string m_Text;
            [SerializeField] private Sprite m_Image;

            /// <summary>
            /// Unity's OptionData also has a parameterless constructor and public text and image.
            /// </summary>
            public OptionData(string text, Sprite image)
            {
                m_Text = text;
                m_Image = image;
            }
        }

        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();

        public void AddOptions(List<OptionData> options)
        {
            m_Options.AddRange(options);
        }

        public void ClearOptions()
        {
            m_Options = new List<OptionData>();
        }
    }
}
