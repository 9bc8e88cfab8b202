// Stand-in for Unity's UI (UnityEngine.UI): the components keep what they would show; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		const float CharacterWidth = 14f; // Unity's default font size, one character wide

		public string text = string.Empty;
		public float preferredWidth => text.Length * CharacterWidth;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
