// Stands in for Unity's UI and event system components: they hold their state, nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color (1f, 1f, 1f, 1f);

		public override string ToString () { return "Text \"" + text + "\" " + color; }
	}

	public class Image : Behaviour
	{
		public Color color = new Color (1f, 1f, 1f, 1f);

		public override string ToString () { return base.ToString () + " " + color; }
	}

	/// <summary>
	/// Unlike Unity's Button, this one has no onClick; handlers run only through messages sent by
	/// name.
	/// </summary>
	public class Button : Behaviour
	{
		public bool interactable = true;

		public override string ToString () { return "Button " + (interactable ? "interactable" : "locked"); }
	}

	public class Slider : Behaviour
	{
		public float value;

		public override string ToString () { return "Slider " + value; }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }

	public class StandaloneInputModule : Behaviour { }
}
