/*
 * Write is a coroutine that tokenizes its content and runs the tokens one after another. It types
 * Words through WriteWords, waits in WaitForInput, and hands character tags to the character
 * listeners. Stop and OnNextLineEvent never touch the text themselves. They only set flags that
 * the running coroutine checks each frame. The flags belong to the Writer, so two writes running
 * at the same time share them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.Widget
{
    /// <summary>
    /// Types text out glyph by glyph into the Text on this object or below it, acting on the {tag}
    /// commands of TextTagParser. {wc} waits for input (OnNextLineEvent) and clears; input while
    /// typing shows the rest of the page at once. Writer listeners and character listeners are the
    /// components on this object and its parents.
    /// </summary>
    public class Writer : MonoBehaviour, IDialogInputListener
    {
        /// <summary>
        /// In WriteWords, each frame adds unscaled delta time times this value. At 60, a 0.05 s
        /// frame reveals 3 more glyphs.
        /// </summary>
        [Tooltip("Glyphs per second; 0 or less writes each page at once")]
        public float writingSpeed = 60f;

        private Text _textUI;

        private bool _isWriting;
        private bool _isWaitingForInput;
        private bool _stopRequested;
        private bool _inputReceived;
        /// <summary>
        /// Input while typing sets this flag, and only WaitForInput or a new Write clears it. All
        /// Words up to the next wait are then written at once.
        /// </summary>
        private bool _skipPage;

        public bool IsWriting
        {
            get { return _isWriting; }
        }

        public bool IsWaitingForInput
        {
            get { return _isWaitingForInput; }
        }

        protected virtual void Awake()
        {
            _textUI = GetComponentInChildren<Text>(true);
        }

        protected virtual string Content
        {
            get { return _textUI != null ? _textUI.text : string.Empty; }
            set
            {
                if (_textUI != null)
                {
                    _textUI.text = value;
                }
            }
        }

        /// <summary>
        /// Ends the current write at the next frame, without OnEnd or its onComplete.
        /// </summary>
        public void Stop()
        {
            // Outside a write this does nothing, so it cannot cancel the next Write.
            if (_isWriting)
            {
                _stopRequested = true;
            }
        }

        /// <summary>
        /// Input first ends a wait; otherwise it speeds up typing. Writer listeners get OnInput in
        /// every case, even when idle.
        /// </summary>
        public void OnNextLineEvent()
        {
            if (_isWaitingForInput)
            {
                _inputReceived = true;
            }
            else if (_isWriting)
            {
                _skipPage = true;
            }

            foreach (IWriterListener listener in GetComponentsInParent<IWriterListener>(true))
            {
                listener.OnInput();
            }
        }

        /// <summary>
        /// Writes content, replacing the current text when clear is set. With waitForInput the end
        /// also waits for input. Then listeners get OnEnd(stopAudio) and onComplete is called.
        /// </summary>
        public IEnumerator Write(string content, bool clear, bool waitForInput, bool stopAudio, AudioClip audioClip, Action onComplete)
        {
            // Listeners are gathered once per write, inactive ones included. Components added
            // later miss this write's callbacks.
            IWriterListener[] listeners = GetComponentsInParent<IWriterListener>(true);
            IWriterCharacterListener[] characterListeners = GetComponentsInParent<IWriterCharacterListener>(true);

            if (clear)
            {
                Content = string.Empty;
            }
            // The flags are reset here so that a Stop or an input from before this write does not
            // carry over.
            _isWriting = true;
            _stopRequested = false;
            _inputReceived = false;
            _skipPage = false;
            foreach (IWriterListener listener in listeners)
            {
                listener.OnStart(audioClip);
            }

            foreach (TextTagToken token in TextTagParser.Tokenize(content))
            {
                // The stop is checked between tokens; WriteWords, WaitForInput and the pause loop
                // check it within themselves too.
                if (_stopRequested)
                {
                    break;
                }

                List<string> p = token.paramList;
                switch (token.type)
                {
                    case TokenType.Words:
                        yield return WriteWords(p[0], listeners);
                        break;
                    case TokenType.Clear:
                        Content = string.Empty;
                        break;
                    case TokenType.WaitForInputAndClear:
                        yield return WaitForInput(listeners);
                        Content = string.Empty;
                        break;
                    case TokenType.LoadCharacter:
                        foreach (IWriterCharacterListener listener in characterListeners)
                            listener.OnLoadCharacter(null, Param(p, 0));
                        break;
                    case TokenType.CharacterShow:
                        foreach (IWriterCharacterListener listener in characterListeners)
                            listener.OnCharacterShow(null, Param(p, 0) != "false");
                        break;
                    case TokenType.CharacterPosition:
                        foreach (IWriterCharacterListener listener in characterListeners)
                            listener.OnCharacterPosition(null, Param(p, 0));
                        break;
                    case TokenType.CharacterAction:
                        foreach (IWriterCharacterListener listener in characterListeners)
                            listener.OnCharacterAction(null, Param(p, 0), Param(p, 1) == "true");
                        break;
                    case TokenType.CustomEvent:
                        // The first parameter is the event name, and the rest are passed as
                        // strings. "{event=hit,3}" calls OnCustomEvent("hit", ["3"]).
                        object[] args = p.Count > 1 ? p.GetRange(1, p.Count - 1).ToArray() : new object[0];
                        foreach (IWriterCharacterListener listener in characterListeners)
                            listener.OnCustomEvent(Param(p, 0), args);
                        break;
                    case TokenType.CustomPause:
                        float delay;
                        // A failed parse leaves delay at 0, so the listeners still get
                        // OnCustomPause(0) and OnCustomResume with no frame between them. Parsing
                        // uses the invariant culture, so "1.5" is read the same on every device
                        // locale.
                        float.TryParse(Param(p, 0), NumberStyles.Float, CultureInfo.InvariantCulture, out delay);
                        foreach (IWriterCharacterListener listener in characterListeners)
                            listener.OnCustomPause(delay);
                        // Unscaled time keeps the pause running while Time.timeScale is 0; input
                        // does not shorten it, only Stop does.
                        for (float t = 0f; t < delay && !_stopRequested; t += Time.unscaledDeltaTime)
                        {
                            yield return null;
                        }
                        foreach (IWriterCharacterListener listener in characterListeners)
                            listener.OnCustomResume();
                        break;
                }
            }

            if (waitForInput && !_stopRequested)
            {
                yield return WaitForInput(listeners);
            }

            // The flag is read before the reset below clears it.
            bool stopped = _stopRequested;
            _isWriting = false;
            _isWaitingForInput = false;
            _stopRequested = false;
            // A stopped write ends without OnEnd or onComplete, although its listeners got
            // OnStart.
            if (!stopped)
            {
                foreach (IWriterListener listener in listeners)
                {
                    listener.OnEnd(stopAudio);
                }
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        private IEnumerator WriteWords(string words, IWriterListener[] listeners)
        {
            // Words are appended to the text already shown. Each frame rewrites Content as this
            // start plus the revealed prefix, so any other change to the text during typing is
            // overwritten.
            string start = Content;
            int written = 0;
            // The fractional progress is kept across frames. At 30 glyphs per second and about 60
            // frames per second, a frame adds about 0.5, so a glyph appears about every second
            // frame.
            float glyphs = 0f;
            while (written < words.Length && !_stopRequested)
            {
                int target = words.Length;
                // With a page skip or a speed of 0 or less, the target is the whole string, and
                // the loop ends in this pass without yielding.
                if (!_skipPage && writingSpeed > 0f)
                {
                    glyphs += Time.unscaledDeltaTime * writingSpeed;
                    target = Mathf.Min(words.Length, (int)glyphs);
                }
                // OnGlyph is called once per revealed glyph, so a frame revealing 3 glyphs calls
                // it 3 times.
                for (; written < target; written++)
                {
                    foreach (IWriterListener listener in listeners)
                    {
                        listener.OnGlyph();
                    }
                }
                Content = start + words.Substring(0, written);
                // There is no yield after the last glyph, so the next token starts in the same
                // frame.
                if (written < words.Length)
                {
                    yield return null;
                }
            }
        }

        private IEnumerator WaitForInput(IWriterListener[] listeners)
        {
            _isWaitingForInput = true;
            _inputReceived = false;
            // The skip ends here, so input given before this wait does not hurry the text after
            // it.
            _skipPage = false;
            foreach (IWriterListener listener in listeners)
            {
                listener.OnPause();
            }
            // A Stop also ends the wait, and OnResume is still sent.
            while (!_inputReceived && !_stopRequested)
            {
                yield return null;
            }
            _isWaitingForInput = false;
            _inputReceived = false;
            foreach (IWriterListener listener in listeners)
            {
                listener.OnResume();
            }
        }

        private static string Param(List<string> p, int index)
        {
            // A missing parameter reads as an empty string.
            return index < p.Count ? p[index] : string.Empty;
        }
    }
}
