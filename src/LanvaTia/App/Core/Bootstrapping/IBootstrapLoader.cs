using System.Collections;

namespace LanvaTia.App.Core.Bootstrapping
{
	/// <summary>
	/// Bootstrap loading type.
	/// </summary>
	public enum BootstrapLoadingType
	{
		/// <summary>
		/// Those node that is most important and dependency with other nodes CONSOLE
		/// </summary>
		Sync,

		/// <summary>
		/// Independent , NOT dependency with other nodes.
		/// </summary>
		Async
	}

	public interface IBootstrapLoader
	{
		void OnInitialize ();

		/// <summary>
		/// Returns an IEnumerator, so a node's work can span several frames as a coroutine.
		/// </summary>
		System.Collections.IEnumerator ProcessNode ();

		float GetProgress ();
        void ResetProgress();
	}
}
