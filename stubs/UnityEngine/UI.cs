// Stand-in for UnityEngine.UI's Text and Image (Unity is not available here).
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount { get; set; } = 1;
    }
}
