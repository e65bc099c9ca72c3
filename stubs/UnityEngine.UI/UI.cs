// Stand-in for the Unity engine: UnityEngine.UI components (state only; nothing is drawn, the host clicks).
using UnityEngine.Events;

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

	public struct SpriteState
	{
		public Sprite pressedSprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public SpriteState spriteState;

		public Animator animator { get { return GetComponent<Animator>(); } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		/// <summary>The start runs it when it clicks an interactable button.</summary>
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		protected internal override void OnCloned(Object source) { onClick = onClick.Copy<ButtonClickedEvent>(); }
	}

	public class Toggle : Selectable
	{
		bool mIsOn;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		/// <summary>Setting a different value runs onValueChanged.</summary>
		public bool isOn
		{
			get { return mIsOn; }
			set { if (mIsOn != value) { mIsOn = value; onValueChanged.Invoke(value); } }
		}

		protected internal override void OnCloned(Object source) { onValueChanged = onValueChanged.Copy<UnityEvent<bool>>(); }
	}

	public class Slider : Selectable
	{
		float mValue;
		public float minValue, maxValue = 1;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		/// <summary>Kept within minValue..maxValue; a change runs onValueChanged.</summary>
		public float value
		{
			get { return mValue; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (mValue != v) { mValue = v; onValueChanged.Invoke(v); }
			}
		}

		protected internal override void OnCloned(Object source) { onValueChanged = onValueChanged.Copy<UnityEvent<float>>(); }
	}
}
