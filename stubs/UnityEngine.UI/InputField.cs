// Stand-in for UnityEngine.UI.InputField and Dropdown (Unity UI, headless): they hold their values and fire their events.
// The host types a line with InputField.focused.Submit(line).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }

		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }

		static InputField s_LastActivated;

		[SerializeField] Text m_TextComponent;
		[SerializeField] ContentType m_ContentType;
		[SerializeField] string m_Text = "";
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
		public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		public ContentType contentType { get => m_ContentType; set { m_ContentType = value; text = m_Text; } }

		// Kept to what the content type accepts; onValueChanged fires on a change.
		public string text
		{
			get => m_Text;
			set
			{
				string v = Validate(value ?? "");
				if (v == m_Text) return;
				m_Text = v;
				if (m_TextComponent != null) m_TextComponent.text = v;
				m_OnValueChanged.Invoke(v);
			}
		}

		// The field the player is typing into: the last one activated while it is still usable, else the one the
		// event system has selected, else the first usable field in the scenes.
		public static InputField focused
		{
			get
			{
				if (Usable(s_LastActivated)) return s_LastActivated;
				var es = EventSystems.EventSystem.current;
				var selected = es != null ? es.currentSelectedGameObject : null;
				var other = selected != null ? selected.GetComponent<InputField>() : null;
				if (Usable(other)) return other;
				foreach (var f in FindObjectsOfType<InputField>())
					if (Usable(f)) return f;
				return null;
			}
		}

		static bool Usable(InputField f) => f != null && f.IsActive() && f.IsInteractable();

		public void ActivateInputField()
		{
			if (!IsActive() || !IsInteractable()) return;
			s_LastActivated = this;
			var es = EventSystems.EventSystem.current;
			if (es != null) es.SetSelectedGameObject(gameObject);
		}

		// A typed line submitted: the text becomes the line (onValueChanged), then editing ends (onEndEdit).
		// False, and nothing happens, if the field is inactive or not interactable.
		public bool Submit(string line)
		{
			if (!IsActive() || !IsInteractable()) return false;
			ActivateInputField();
			text = line;
			m_OnEndEdit.Invoke(m_Text);
			return true;
		}

		string Validate(string s)
		{
			if (m_ContentType != ContentType.IntegerNumber && m_ContentType != ContentType.DecimalNumber && m_ContentType != ContentType.Pin) return s;
			var sb = new StringBuilder();
			bool dot = false;
			foreach (char c in s)
			{
				if (char.IsDigit(c) || (c == '-' && sb.Length == 0 && m_ContentType != ContentType.Pin)) sb.Append(c);
				else if (c == '.' && m_ContentType == ContentType.DecimalNumber && !dot) { dot = true; sb.Append(c); }
			}
			return sb.ToString();
		}
	}

	public class Dropdown : Selectable
	{
		[Serializable]
		public class OptionData
		{
			[SerializeField] string m_Text;
			public OptionData() { }
			public OptionData(string text) { m_Text = text; }
			public string text { get => m_Text; set => m_Text = value; }
		}

		[Serializable] public class DropdownEvent : UnityEvent<int> { }

		[SerializeField] Text m_CaptionText;
		[SerializeField] int m_Value;
		[SerializeField] List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();

		public DropdownEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		public List<OptionData> options => m_Options;

		// An index into options; onValueChanged fires on a change.
		public int value
		{
			get => m_Value;
			set
			{
				int v = Mathf.Clamp(value, 0, Mathf.Max(0, m_Options.Count - 1));
				if (v == m_Value) return;
				m_Value = v;
				Refresh();
				m_OnValueChanged.Invoke(v);
			}
		}

		// Selects an index into options without firing onValueChanged.
		public void SetValueWithoutNotify(int input)
		{
			m_Value = Mathf.Clamp(input, 0, Mathf.Max(0, m_Options.Count - 1));
			Refresh();
		}

		public void AddOptions(List<string> options)
		{
			foreach (var o in options) m_Options.Add(new OptionData(o));
			Refresh();
		}

		public void ClearOptions()
		{
			m_Options.Clear();
			m_Value = 0;
			Refresh();
		}

		void Refresh()
		{
			if (m_CaptionText != null) m_CaptionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text ?? "" : "";
		}
	}
}
