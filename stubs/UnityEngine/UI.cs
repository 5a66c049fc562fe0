// Stand-in for the engine's UI module (UnityEngine.UI): the widgets' state, nothing drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public Material material;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic { public string text = ""; }

	public class Image : Graphic { public Sprite sprite; }

	public class Slider : Behaviour
	{
		public float value;
		public float maxValue = 1f;
	}

	public class Button : Behaviour { }
}
