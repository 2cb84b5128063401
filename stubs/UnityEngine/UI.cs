// Stand-in for Unity's UI (UnityEngine.UI) and UnityEngine.Events: data holders with no drawing;
// a Button's onClick runs its listeners when UnityHost (the start) clicks it.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		internal List<UnityAction> m_listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_listeners.Add(call); }
		public void RemoveAllListeners() { m_listeners.Clear(); }
		public void Invoke()
		{
			foreach (UnityAction call in m_listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class InputField : Behaviour { public string text = string.Empty; }

	public struct ColorBlock { public Color normalColor; }

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white };
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Slider : Behaviour { public float value; }
}
