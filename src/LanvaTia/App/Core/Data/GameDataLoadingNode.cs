using System;
using System.Collections;
using UnityEngine;
using Zenject;
using Jalnodor.Libraries.DarkMatter;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;

namespace LanvaTia.App.Core.Data
{
	/// <summary>
	/// Boot step that loads the saved global data and the active profile, then raises GameData's
	/// OnGlobalDataLoaded and OnProfileDataLoaded. It waits for the manifest (the sections' prototypes)
	/// and for the game systems, which subscribe to those events in Start.
	/// </summary>
	[Serializable]
	[CreateAssetMenu(menuName = "Managers/Bootstrapping/GameDataLoadingNode", fileName = "GameDataLoadingNode")]
	public class GameDataLoadingNode : HiveDrone
	{
		[Inject]
		private GameData _gameData;

		[NonSerialized]
		private float _progress;

		public override float processProgress
		{
			get { return _progress; }
		}

		public override Type[] typeDependencies
		{
			get { return new Type[] { typeof(GameServiceNode), typeof(InstallGameSystemsNode) }; }
		}

		public override void Reset()
		{
			base.Reset();
			_progress = 0f;
		}

		/// <summary>
		/// On a reboot the profile is loaded again only when another one was made active or the
		/// current one was let go (PrepareSwitchProfile, deleted save).
		/// </summary>
		public override IEnumerator ProcessNode(bool isRetrying)
		{
			_progress = 0f;
			_gameData.LoadSaves();
			_progress = 1f;
			yield return null;
		}
	}
}
