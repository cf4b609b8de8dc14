/*
 * Graph action that waits for a view to be entered. On entry it registers itself with the
 * GameEventManager, HandleEvent finishes it when one specific event id carries a name equal to
 * ViewName, and OnExit unregisters it so no more events reach it after the state is left.
 */
using Framework.Graph.Visualize.Core;
using UnityEngine;
using LanvaTia.App.Core.Event;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
	[System.Serializable]
	[CreateActionMenu("Action/View/Wait enter view", "Wait for enter View")]
	[ActionInfo("Wait for specific view to be entered")]
	public class ActionEnterView : GraphBaseAction , IGameEventHandler
	{
		#region --- Dependency Injection ---
		[Zenject.Inject]
		private GameEventManager _eventManager;
		#endregion

		#region --- Data ---
		[SerializeField]
		private string _viewName = "main_menu_view";
		#endregion

		#region --- Properties ---
		public string ViewName
		{
			get { return _viewName;}
			set { _viewName = value;}
		}
		#endregion

		#region --- Public Method ---
		public override void OnEnter ()
		{
			base.OnEnter ();
			// Listening starts only here, so events raised before the action is entered are never
			// seen.
			_eventManager.AddListener (this);
		}

		public override void OnExit ()
		{
			base.OnExit ();
			_eventManager.RemoveListener (this);
		}

		public void HandleEvent (int eventId, object data)
		{
            if (eventId == -934021290)
            {
                Debug.Log("----- Enter Scene: " + data);

                // The event data must be a string holding the view name; the direct cast throws
                // for any other type.
                string name = (string)data;

                if (name == _viewName)
					Finish ();
			}
		}
        #endregion

        #region --- Debug Method ---
        public override string ToString ()
		{
			return string.Format ("[ActionEnterView: ViewName={0}]", ViewName);
		}
		#endregion
	}
}
