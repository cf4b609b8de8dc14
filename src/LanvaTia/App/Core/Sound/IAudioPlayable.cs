/*
 * Serializable description of one playable audio entry: its handler, the event ids that start or
 * stop it, and its clips. The two filter methods tell whether a received event id appears in the
 * start or stop list.
 */
namespace LanvaTia.App.Core.Sound
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	[Serializable]
	public class IAudioPlayable
	{
		public string name;
		public AudioPlayHandler customAudioPlayHandler;
		public List<int> eventIdsToStart = new List<int>();
		public List<int> eventIdsToStop = new List<int>();
		public List<AudioClipInfo> audioClipInfos = new List<AudioClipInfo>();

		public virtual bool filterEventToStart(int receivedEventId)
		{
			// Linear scan: an empty list yields false, and duplicate ids behave like a single id.
			foreach (var eventIdToStart in eventIdsToStart)
			{
				if (receivedEventId == eventIdToStart)
					return true;
			}
			return false;
		}

		public virtual bool filterEventToStop(int receivedEventId)
		{
			foreach (var eventIdToStop in eventIdsToStop)
			{
				if (receivedEventId == eventIdToStop)
					return true;
			}
			return false;
		}
	}
}
