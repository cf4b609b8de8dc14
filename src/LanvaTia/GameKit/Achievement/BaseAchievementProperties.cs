using TinyJSON;
using UnityEngine;

namespace LanvaTia.GameKit.Achievement
{
	/// <summary>
	/// One counter of an achievement. Progress is staged (SetValue/AddValue) and committed to
	/// CurrentValue by Save; it never goes past TargetValue. OldValue is the value last shown.
	/// </summary>
	public class BaseAchievementProperties
	{
		public string Id;
		public string Operator;
		public float CurrentValue;
		public float TargetValue;
		public float OldValue;
		[Include] private float _stagedValue;

		public void Initialize(string id, float target, string op, float start)
		{
			Id = id;
			TargetValue = target;
			Operator = op;
			CurrentValue = OldValue = _stagedValue = start;
		}

		public void SetValue(float value)
		{
			_stagedValue = Mathf.Min(value, TargetValue);
		}

		public void AddValue(float value)
		{
			SetValue(_stagedValue + value);
		}

		public void Save()
		{
			CurrentValue = _stagedValue;
		}

		public void UpdateOldValue()
		{
			OldValue = CurrentValue;
		}

		/// <summary>
		/// "=": the committed value has reached the target.
		/// </summary>
		public bool IsActive
		{
			get { return CurrentValue >= TargetValue; }
		}
	}
}
