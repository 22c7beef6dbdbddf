// Stand-in for Unity's UI components (UnityEngine.UI): Text, Image and Button keep their values for the
// host to show; a Button's onClick calls what is wired to it, as UnityEngine.Events does. Plain code
// written for this project, not Unity's.
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public class UnityEvent
	{
		internal UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void Invoke() { if (calls != null) calls(); }
	}
}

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
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public class ButtonClickedEvent : UnityEvent { }
	}
}
