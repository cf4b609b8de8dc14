namespace LanvaTia.App.Core.Sound
{
	/// <summary>
	/// Audio clip type.
	/// IMPORTANT : the order of enum is synchronus with Static Config file
	/// as SoundEffectAttr.m_eAudioClipType, SoundSceneAttr.m_eAudioClipType, SoundTransitionManager.m_eAudioClipType
	/// !! DONT MODIFY THE ORDER OF ENUM WITHOUT SYNC WITH STATIC CONFIG FILE
	/// </summary>
	public enum AudioClipType
	{
		/// <summary>
		/// Implicit values are Ambient 0, MusicBackground 1, SoundEffect 2; appending keeps them,
		/// inserting shifts them.
		/// </summary>
		Ambient,
		MusicBackground,
		SoundEffect
	}
}
