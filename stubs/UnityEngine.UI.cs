// Stand-in for Unity's UI package (UnityEngine.UI): the members of Text, Image, Button and Toggle
// that src/ uses. A Toggle's change calls its listener, as Unity's onValueChanged does.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { public float fillAmount = 1; }
    public class Button : MonoBehaviour { public bool interactable = true; }

    public class Toggle : MonoBehaviour
    {
        bool on = true;
        /// <summary>The listener that the scene joins to the toggle.</summary>
        public System.Action<bool> onValueChanged;

        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged?.Invoke(value); }
        }
    }
}
