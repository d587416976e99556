// Stands in for the Unity engine: UI Image, only its fill.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount { get; set; } = 1;
    }
}
