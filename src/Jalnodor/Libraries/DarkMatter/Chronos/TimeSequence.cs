using Jalnodor.Libraries.DarkMatter;
using System;
using System.Collections.Generic;
using TinyJSON;
using UnityEngine;


namespace Jalnodor.Libraries.DarkMatter.Chronos
{
	/// <summary>
	/// A TimeSequence defines the boundaries for OneShot, Recurring and MultiTime intervals with a given duration. 
	/// </summary>
	/// <remarks>
	/// TimeSequences define the OneShot, Recurring and MultiTime intervals with a given duration and a defined pattern. 
	/// All Events defined using <code> TimeService.DefineEvent </code> use these sequences to trigger notifications and define for how long these events are active and how often they are repeated.
	/// </remarks>
	[System.Serializable]
	public class TimeSequence
	{
		/// <summary>
		/// The Alias names are the JSON keys TinyJSON reads and writes for these fields. A field
		/// can be renamed without changing the data format only while its alias stays the same.
		/// </summary>
		[SerializeField]
		[Alias("name")]
		private string m_Name;
		[SerializeField]
		[Alias("intervals")]
		private List<TimeSpan> m_TimeSpans;
		[SerializeField]
		[Alias("repetitionSeparation")]
		private double m_RepetitionSeparation;
		[SerializeField]
		[Alias("repeatCount")]
		private int m_RepeatCount;
		[SerializeField]
		[Alias("type")]
		private SequenceType m_Type;
		/// <summary>
		/// Excluded from JSON, so sequences decoded from data always read false here. Only the
		/// Create factories set it to true.
		/// </summary>
		[SerializeField]
		[Exclude]
		private bool m_UserCreated;

		/// <summary>
		/// Initializes a new instance of the <see cref="Jalnodor.Libraries.DarkMatter.Chronos.TimeSequence"/> class.
		/// </summary>
		private TimeSequence()
		{
			// Starts with an empty list so OnLoad can append a span during decoding without a null
			// check.
			m_TimeSpans = new List<TimeSpan>();
		}

		/// <summary>
		/// Gets the name of the sequence.
		/// </summary>
		/// <value>The name.</value>
		public string name
		{
			get { return m_Name; }
			protected set { m_Name = value; }
		}

		/// <summary>
		/// Gets the sequence of timespans defining a time based event.
		/// </summary>
		/// <value>The time spans that define the logic of the sequence.</value>
		public List<TimeSpan> timeSpans
		{
			get { return m_TimeSpans; }
			set { m_TimeSpans = value; }
		}

		/// <summary>
		/// Gets the time in between timespans for recurring time event
		/// </summary>
		/// <value>The repetition separation.</value>
		public double repetitionSeparation
		{
			get { return m_RepetitionSeparation; }
			set { m_RepetitionSeparation = value; }
		}

		/// <summary>
		/// Gets the repeat count.
		/// </summary>
		/// <value>How many iterations of recurring sequences area allowed.</value>
		public int repeatCount
		{
			get { return m_RepeatCount; }
			set { m_RepeatCount = value; }
		}

		/// <summary>
		/// The type of event.
		/// </summary>
		/// <value>The type deining if repeat pattern or one shot.</value>
		public SequenceType type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		/// <summary>
		/// Indicates if the sequence was created by a user.
		/// </summary>
		public bool userCreated { get { return m_UserCreated; } }

		/// <summary>
		/// Create an one shot event sequence
		/// </summary>
		/// <param name="name">The name of the personalized event.</param>
		/// <param name="startTime">The event's start of life time.</param>
		/// <param name="endTime">The event's end of life time.</param>
		public static TimeSequence CreateOneShot(string name, double startTime, double endTime)
		{
			TimeSequence s = new TimeSequence();
			s.SetOneShot(name, startTime, endTime);
			s.m_UserCreated = true;
			return s;
		}

		/// <summary>
		/// Create a recurring event sequence
		/// </summary>
		/// <param name="name">The name of the personalized event.</param>
		/// <param name="startTime">The event's start of life time.</param>
		/// <param name="endTime">The event's end of life time.</param>
		/// <param name="repetitionSeparation">The separation of time in between starting sequences.</param>
		/// <param name="repeatCount">A setting to have infinit number of repeat cycles or only a set number of cycles. values can be -1(Repeat Indefinitely) or 0 and higher. (0 default value also makes this sequence like a OneShot). </param>

		public static TimeSequence CreateRecurring(string name, double startTime, double endTime, double repetitionSeparation, int repeatCount = -1)
		{
			TimeSequence s = new TimeSequence();
			s.SetRecurring(name, startTime, endTime, repetitionSeparation, repeatCount);
			s.m_UserCreated = true;
			return s;
		}

		/// <summary>
		/// Create an sequence with multiple time ranges.
		/// </summary>
		/// <param name="name">The name of the personalized event.</param>
		/// <param name="timeSpans">The timeSpans that create the sequence.</param>
		public static TimeSequence CreateMultiTime(string name, params TimeSpan[] timeSpans)
		{
			TimeSequence s = new TimeSequence();
			s.SetMultiTime(name, timeSpans);
			s.m_UserCreated = true;
			return s;
		}

		/// <summary>
		/// Convert an event to a One shot event sequence
		/// </summary>
		/// <param name="name">The name of the personalized event.</param>
		/// <param name="startTime">The event's start of life time.</param>
		/// <param name="endTime">The event's end of life time.</param>
		public void SetOneShot(string name, double startTime, double endTime)
		{
			type = SequenceType.OneShot;
			timeSpans = new List<TimeSpan>() { new TimeSpan(startTime, endTime) };
			repetitionSeparation = 0;
			repeatCount = 0;
			this.name = name;
		}

		/// <summary>
		/// Add a recurring intervals to timespans
		/// </summary>
		/// <param name="name">The name of the personalized event.</param>
		/// <param name="timeSpan">The interval you want to add.</param>
		/// <param name="repetitionSeparation">The separation of time in between starting sequences.</param>
		/// <param name="repeatCount">A setting to have infinit number of repeat cycles or only a set number of cycles. values can be -1(Repeat Indefinitely) or 0 and higher. (0 default value also makes this sequence like a OneShot). </param>
		public void SetRecurring(string name, double startTime, double endTime, double repetitionSeparation, int repeatCount = -1)
		{
			// Values below -1 are clamped to 0, which keeps a single cycle. -1 stays the unbounded
			// case.
			if (repeatCount < -1)
			{
				LogService.LogWarning("Repeat rate is less then -1. Value must be -1 (Repeat Indefinitely) or higher. Repeat Count set to zero.");
				repeatCount = 0;
			}
			type = SequenceType.Recurring;
			timeSpans = new List<TimeSpan>() { new TimeSpan(startTime, endTime) };
			// A separation of zero or less falls back to the span length, so cycles run back to
			// back. Start 100, end 160 and separation 0 give windows 100-160, 160-220, 220-280.
			this.repetitionSeparation = (repetitionSeparation > 0) ? repetitionSeparation : (endTime - startTime);
			this.repeatCount = repeatCount;
			this.name = name;
		}

		/// <summary>
		/// Adds multiple intervals to timespans
		/// </summary>
		/// <param name="name">The name of the personalized event.</param>
		/// <param name="timeSpans">The collection of intervals. </param>
		public void SetMultiTime(string name, params TimeSpan[] timeSpans)
		{
			type = SequenceType.MultiTime;
			// Copies the array into a new list, so later edits to the caller's array do not reach
			// the sequence. Passing no spans gives an empty list.
			this.m_TimeSpans = new List<TimeSpan>(timeSpans);
			repetitionSeparation = 0;
			repeatCount = 0;
			this.name = name;
		}

		/// <summary>
		/// A method used for loading the DarkMatter's private time events as OneShot events from Json file.
		/// </summary>
		/// <param name="data">ProxyObject data from json file.</param>
		[AfterDecode]
		[UnityEngine.Scripting.Preserve]
		void OnLoad(ProxyObject data)
		{


			// Runs after TinyJSON decoding. Flat startTime data becomes one extra span, appended
			// after any decoded intervals. Its end comes from endTime, else startTime plus
			// duration, else stays 0.
			if (data.ContainsKey("startTime"))
			{
				double startTime = (double)data["startTime"];
				double endTime = 0;
				if (data.ContainsKey("endTime"))
				{
					endTime = (double)data["endTime"];
				}
				else if (data.ContainsKey("duration"))
				{
					endTime = startTime + (double)data["duration"];
				}

				TimeSpan timeSpan = new TimeSpan(startTime, endTime);
				m_TimeSpans.Add(timeSpan);
				// for recurring time events we need to add the repetition Separation time.
				if (type == SequenceType.Recurring && repetitionSeparation <= 0)
				{
					repetitionSeparation = endTime - startTime;
				}
			}
		}

		/// <summary>
		/// End the specific interval time that this current time will end at.
		/// </summary>
		/// <param name="currentTime">The currentTime.</param>
		/// <returns>End time of interval</returns>
		public double endTime(double currentTime)
		{
			// Returns -1 only when there are no spans. If no span or cycle matches, the last
			// span's end is returned.
			double endTime = -1;

			foreach (var timeSpan in timeSpans)
			{
				endTime = timeSpan.endTime;
				if (currentTime < timeSpan.endTime)
				{
					break;
				}
				else if (type == SequenceType.Recurring)
				{
					// Example with start 100, end 160 and separation 300, at time 520: diff 420,
					// remainder 120, cycle 1. The remainder is past the 60-long span, so the cycle
					// becomes 2 and the end is 100 + 600 + 60 = 760, the end of the next window.
					double timeDiff = currentTime - timeSpan.startTime;
					double repetitionRemainder = timeDiff % repetitionSeparation;
					double spanTime = timeSpan.endTime - timeSpan.startTime;
					double repeatCycleCount = ((timeDiff - repetitionRemainder) / repetitionSeparation);

					if (repetitionRemainder > spanTime)
						repeatCycleCount += 1;

					// -1 repeats without limit. Otherwise cycle indexes 0 through repeatCount are
					// allowed, so repeatCount 2 gives three windows.
					if (repeatCount == -1 || repeatCycleCount <= repeatCount)
					{
						endTime = (timeSpan.startTime + (repeatCycleCount * repetitionSeparation)) + spanTime;
						break;
					}
				}
			}

			return endTime;
		}

		/// <summary>
		/// Start the specific interval time that this current time will start at.
		/// </summary>
		/// <param name="currentTime">The currentTime.</param>
		/// <returns>Start time of interval</returns>
		public double startTime(double currentTime)
		{
			double startTime = -1;

			foreach (var timeSpan in timeSpans)
			{
				startTime = timeSpan.startTime;
				// The first span whose end is still ahead wins, even if it has not started yet, so
				// a future span returns its own start.
				if (currentTime < timeSpan.endTime)
				{
					break;
				}
				else if (type == SequenceType.Recurring)
				{
					double timeDiff = currentTime - timeSpan.startTime;
					double repetitionRemainder = timeDiff % repetitionSeparation;
					double spanTime = timeSpan.endTime - timeSpan.startTime;
					double repeatCycleCount = ((timeDiff - repetitionRemainder) / repetitionSeparation);

					if (repetitionRemainder > spanTime)
						repeatCycleCount += 1;

					if (repeatCount == -1 || repeatCycleCount <= repeatCount)
					{
						// Uses the same cycle math as endTime, so at time 520 in the example there
						// this gives 100 + 600 = 700.
						startTime = timeSpan.startTime + (repeatCycleCount * repetitionSeparation);
						break;
					}
				}
			}

			return startTime;
		}

		/// <summary>
		/// The how long it will take for this current timespan to take place.
		/// </summary>
		/// <param name="currentTime">The currentTime.</param>
		/// <returns></returns>
		public double duration(double currentTime)
		{
			// Both ends are looked up separately for the same time, so the result is the length of
			// the window those two lookups pick.
			return endTime(currentTime) - startTime(currentTime);
		}

		/// <summary>
		/// Are we under this interval time.
		/// </summary>
		/// <param name="currentTime">The currentTime.</param>
		/// <returns></returns>
		public bool IsActive(double currentTime)
		{
			bool isActive = false;
			TimeSpan timeSpan = null;

			for (int i = 0; i < m_TimeSpans.Count; i++)
			{
				timeSpan = m_TimeSpans[i];
				if (currentTime >= timeSpan.startTime && currentTime <= timeSpan.endTime)
				{
					isActive = true;
					break;
				}
			}

			//check for recurring timeSpans
			if (isActive == false && type == SequenceType.Recurring)
			{
				// timeSpan is the last span here, so repeats are measured from it, and only once
				// its first window has ended.
				if (currentTime > timeSpan.endTime)
				{
					double timeDiff = currentTime - timeSpan.startTime;
					double timeSeparation = repetitionSeparation;
					double remainder = timeDiff % timeSeparation;
					double repeatCycleCount = ((timeDiff - remainder) / timeSeparation);

					// Active when the offset into the current cycle falls within the span length.
					// With start 100, end 160 and separation 300, time 430 gives remainder 30
					// within 60 and cycle 1, active if repeatCount is -1 or at least 1. Time 520
					// gives remainder 120, which is not within the span.
					if (remainder <= (timeSpan.endTime - timeSpan.startTime))
					{
						if (repeatCount == -1)
						{
							isActive = true;
						}
						else if (repeatCycleCount <= repeatCount)
						{
							isActive = true;
						}
					}
				}
			}
			// if repeatCount is -1(Repeat indefinitely) or is greater than zero and one shot event, event has already start.
			if (isActive)
			{
				if (m_RepeatCount == -1 || m_RepeatCount > 0)
				{
					isActive |= (repetitionSeparation == 0);
				}
			}
			return isActive;
		}

		/// <summary>
		/// Preserve keeps Unity's code stripping from removing this method. Its reference to
		/// SequenceType lets TinyJSON handle the enum under AOT compilation such as IL2CPP.
		/// </summary>
		[UnityEngine.Scripting.Preserve]
		private void _AdditionalAOTSupportForTinyJSON()
		{
			JSON.SupportTypeForAOT<SequenceType>();
		}
	}

	/// <summary>
	/// This is the namespace's own interval type, not System.TimeSpan. Both ends are plain doubles
	/// in whatever unit the caller uses, and start is not checked to come before end.
	/// </summary>
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Start: {m_StartTime} End: {m_EndTime}")]
	public class TimeSpan
	{
		[SerializeField]
		[Alias("startTime")]
		private double m_StartTime;
		[SerializeField]
		[Alias("endTime")]
		private double m_EndTime;

		private TimeSpan()
		{
			startTime = 0;
			endTime = 0;
		}

		public TimeSpan(double startTime, double endTime)
		{
			this.startTime = startTime;
			this.endTime = endTime;
		}

		/// <summary>
		/// Gets or sets the start time of a time interval.
		/// </summary>
		/// <value>The start time.</value>
		public double startTime
		{
			get { return m_StartTime; }
			set { m_StartTime = value; }
		}

		/// <summary>
		/// Gets or sets the end time of a time interval.
		/// </summary>
		/// <value>The end time.</value>
		public double endTime
		{
			get { return m_EndTime; }
			set { m_EndTime = value; }
		}
	}
}
