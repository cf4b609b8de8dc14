using UnityEngine;
using Zenject;

namespace LanvaTia.Contexts.MainMenuScene
{
    /// <summary>
    /// The opponent select (character) screen of the main menu. Dismiss slides the background back
    /// and tells the menu's state machine to return to the game modes.
    /// </summary>
    public class CharaterSceneController : MonoBehaviour
    {
        public const string FSM_EVENT_BUTTON_BACK = "BUTTON_BACK";

        public PlayMakerFSM fsm;

        [Inject]
        private Parallaxing _parallaxing;

        public void Dismiss()
        {
            _parallaxing.MoveCharacterScene(false);
            fsm.SendEvent(FSM_EVENT_BUTTON_BACK);
        }
    }
}
