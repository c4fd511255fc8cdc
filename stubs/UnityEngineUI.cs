// Stand-in for Unity's UI (UnityEngine.UI): the text and image components that the game writes to.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1f;
        public Color color = Color.white;
        public Sprite sprite { get; set; }
    }
}
