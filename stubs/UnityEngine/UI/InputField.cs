// Stand-in for UnityEngine.UI.InputField (Unity UI): the entered text; the `type` command sets it.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField] protected string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
