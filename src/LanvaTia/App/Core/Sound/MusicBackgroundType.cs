using UnityEngine;
using System;

namespace LanvaTia.App.Core.Sound
{
	/// <summary>
	/// Music background type.
	/// IMPORTANT : the order of enum is synchronus with Static Config file
	/// as SoundSceneAttr.m_eMusicType
	/// !! DONT MODIFY THE ORDER OF ENUM WITHOUT SYNC WITH STATIC CONFIG FILE
	/// </summary>
	public enum MusicBackgroundType 
	{
		/// <summary>
		/// Single is 0 and GroupRandom 1; appending new members keeps both values.
		/// </summary>
		Single, 
		GroupRandom
	}
}
