/*
 * Receives a writer's start with an audio clip, its pause and resume, and its end with an
 * audio-stop flag, plus input, glyph and voiceover notices.
 */
using UnityEngine;

namespace LanvaTia.Widget
{
    public interface IWriterListener  
    {   
        void OnInput();

        void OnStart(AudioClip audioClip);

        void OnPause();

        void OnResume();

        void OnEnd(bool stopAudio);

        void OnGlyph();
        
        void OnVoiceover(AudioClip voiceOverClip);
    }
}
