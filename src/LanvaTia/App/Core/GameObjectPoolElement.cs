using UnityEngine;

namespace LanvaTia.App.Core
{
	/// <summary>
	/// Marks an object owned by a GameObjectPoolManager and whether it is handed out. Subclasses hook
	/// the activation callbacks.
	/// </summary>
	public class GameObjectPoolElement : MonoBehaviour
	{
		private GameObjectPoolManager m_PoolManager;
		private bool m_Active;

		public void SetPoolManager(GameObjectPoolManager poolManager)
		{
			m_PoolManager = poolManager;
		}

		public void SetPoolObjectActivation(bool active)
		{
			m_Active = active;
		}

		public bool GetPoolObjectActivation()
		{
			return m_Active;
		}

		public virtual void OnPoolElementActivation()
		{
		}

		public virtual void OnPoolElementDeactivation()
		{
		}
	}
}
