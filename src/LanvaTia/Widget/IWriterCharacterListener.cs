/*
 * Receives character events from a writer: showing, placing, animating and loading characters by
 * GameObject, plus named custom events with arguments and custom pause and resume.
 */
using UnityEngine;

namespace LanvaTia.Widget
{
    public interface IWriterCharacterListener
    {
        void OnCharacterShow(GameObject character, bool show);

        void OnCharacterPosition(GameObject character, string position);

        void OnCharacterAction(GameObject character, string action, bool loop);

        void OnLoadCharacter(GameObject character, string name);

        void OnCustomEvent(string eventName, object[] args);

        void OnCustomPause(float delay);

        void OnCustomResume();
    }
}
