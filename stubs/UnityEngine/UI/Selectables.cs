// Stand-in for UnityEngine.UI's controls (engine stand-in): Selectable, Button, Toggle, ToggleGroup, Slider, InputField, Dropdown, ScrollRect.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor, highlightedColor;
	}

	public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;
		[SerializeField] ColorBlock m_Colors = new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f) };

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }
		/// <summary>
		/// Only the field is read here, unlike Unity, which also needs every parent CanvasGroup to
		/// allow interaction.
		/// </summary>
		public virtual bool IsInteractable() { return m_Interactable; }

		public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }

		// Reset (sent as the editor does when a component is added to a scene object) builds what the editor's UI menu gives each control.
		protected override void Reset() { m_TargetGraphic = GetComponent<Graphic>() ?? gameObject.AddComponent<Image>(); }
		private protected T Child<T>(string name, Transform parent = null) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent ?? transform, false);
			return go.AddComponent<T>();
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) m_OnClick.Invoke();
		}
		protected override void Reset() { base.Reset(); Child<Text>("Text"); }
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] ToggleGroup m_Group;
		[SerializeField] bool m_IsOn;
		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				if (m_Group != null && m_Group.isActiveAndEnabled && IsActive() && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
				{
					m_IsOn = true;
					m_Group.NotifyToggleOn(this);
				}
				onValueChanged.Invoke(m_IsOn);
			}
		}

		public ToggleGroup group { get { return m_Group; } set { SetToggleGroup(value, true); } }
		protected override void OnEnable() { SetToggleGroup(m_Group, false); }
		protected override void OnDisable() { m_Group?.Unregister(this); }
		void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
		{
			m_Group?.Unregister(this);
			if (setMemberValue) m_Group = newGroup;
			if (newGroup == null || !IsActive()) return;
			newGroup.Register(this);
			if (m_IsOn) newGroup.NotifyToggleOn(this);
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) isOn = !isOn;
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] bool m_AllowSwitchOff;
		readonly List<Toggle> m_Toggles = new List<Toggle>();
		public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

		internal void Register(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
		internal void Unregister(Toggle toggle) { m_Toggles.Remove(toggle); }
		/// <summary>
		/// A toggle outside the group is not checked here, unlike Unity, which throws an
		/// ArgumentException.
		/// </summary>
		public void NotifyToggleOn(Toggle toggle) { foreach (Toggle t in m_Toggles.ToArray()) if (t != toggle) t.isOn = false; }
		public bool AnyTogglesOn() { return m_Toggles.Any(t => t.isOn); }
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] protected float m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public virtual float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
				if (m_Value == v) return;
				m_Value = v;
				m_OnValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Selectable
	{
		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }
		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }

		[SerializeField] protected Text m_TextComponent;
		[SerializeField] protected Graphic m_Placeholder;
		[SerializeField] ContentType m_ContentType;
		[SerializeField] protected string m_Text = "";
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		bool m_HasFocus;

		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
		public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; UpdateLabel(); } }
		public ContentType contentType { get { return m_ContentType; } set { m_ContentType = value; UpdateLabel(); } }
		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public bool isFocused { get { return m_HasFocus; } }
		public string text
		{
			get { return m_Text; }
			set
			{
				// Only NUL characters are removed here, unlike Unity, which also validates the
				// characters by content type and drops newlines in a single-line field.
				value = (value ?? "").Replace("\0", "");
				if (m_Text == value) return;
				m_Text = value;
				m_OnValueChanged.Invoke(m_Text);
				UpdateLabel();
			}
		}

		void UpdateLabel()
		{
			if (m_TextComponent != null) m_TextComponent.text = m_ContentType == ContentType.Password ? new string('*', m_Text.Length) : m_Text;
			if (m_Placeholder != null) m_Placeholder.enabled = m_Text.Length == 0;
		}

		// Selecting the field focuses it; losing the selection ends the edit, as in Unity.
		public override void OnSelect(BaseEventData eventData) { m_HasFocus = IsActive() && IsInteractable(); }
		public override void OnDeselect(BaseEventData eventData)
		{
			if (!m_HasFocus) return;
			m_HasFocus = false;
			m_OnEndEdit.Invoke(m_Text);
		}

		protected override void Reset()
		{
			base.Reset();
			m_Placeholder = Child<Text>("Placeholder");
			m_TextComponent = Child<Text>("Text");
		}
	}

	public class Dropdown : Selectable
	{
		[Serializable]
		public class OptionData
		{
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public string text;
		}
		[Serializable]
		public class DropdownEvent : UnityEvent<int> { }

		[SerializeField] int m_Value;
		[SerializeField] List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();

		public List<OptionData> options { get { return m_Options; } set { m_Options = value; } }
		public DropdownEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public int value
		{
			get { return m_Value; }
			set
			{
				if (value == m_Value || m_Options.Count == 0) return;
				m_Value = Math.Clamp(value, 0, m_Options.Count - 1);
				m_OnValueChanged.Invoke(m_Value);
			}
		}
		public void AddOptions(List<string> options) { m_Options.AddRange(options.Select(s => new OptionData(s))); }
		public void ClearOptions() { m_Options.Clear(); m_Value = 0; }
	}

	public class ScrollRect : UIBehaviour
	{
		[SerializeField] RectTransform m_Content;
		[SerializeField] RectTransform m_Viewport;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		RectTransform viewRect { get { return m_Viewport != null ? m_Viewport : (RectTransform)transform; } }

		// 0 shows the bottom of the content and 1 its top; the content moves, as in Unity.
		public float verticalNormalizedPosition
		{
			get
			{
				float hidden = m_Content.rect.height - viewRect.rect.height, contentMin = ContentMinY();
				if (hidden <= 0f) return viewRect.rect.y > contentMin ? 1f : 0f;
				return (viewRect.rect.y - contentMin) / hidden;
			}
			set
			{
				float wantedMin = viewRect.rect.y - value * (m_Content.rect.height - viewRect.rect.height);
				Vector3 p = m_Content.localPosition;
				p.y += wantedMin - ContentMinY();
				m_Content.localPosition = p;
			}
		}
		float ContentMinY() { return viewRect.InverseTransformPoint(m_Content.position).y + m_Content.rect.y; }

		protected override void Reset()
		{
			m_Viewport = (RectTransform)new GameObject("Viewport").transform;
			m_Viewport.SetParent(transform, false);
			m_Content = (RectTransform)new GameObject("Content").transform;
			m_Content.SetParent(m_Viewport, false);
		}
	}
}
