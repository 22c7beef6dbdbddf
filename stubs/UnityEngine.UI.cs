// Stand-in for Unity's UI components (UnityEngine.UI): Text, Image and Button keep their values for the
// host to show. Plain code written for this project, not Unity's.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}
	public class Text : Graphic
	{
		public string text = "";
	}
	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}
	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
