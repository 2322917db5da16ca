// Stand-in for the engine's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the UI
// components hold their values; nothing is drawn. The host hands Drag a PointerEventData.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
	}
}
