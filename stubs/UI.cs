// Stand-in for the Unity engine's UI components (UnityEngine.UI.Text and Image): only the members the
// game's scripts use.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        float fill = 1f;

        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }
}
