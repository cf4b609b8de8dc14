using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;
using System.Text;

using TMPro;

using LanvaTia.App.Localization;

namespace LanvaTia.Widget {

    public class NarrativeTextMeshProTextArea : MonoBehaviour, IWriterListener {

        #region Fields

        // Delegates
        public delegate void NarrativeTextDelegate ();

        // Public Variables
        public NarrativeTextDelegate onPauseForInput;
        public NarrativeTextDelegate onComplete;

        // Private Variables
        [SerializeField]
        private TextMeshProUGUI m_Text;
        private Image m_ImageBackground;
        private TextMeshProWriter m_Writer;
        [SerializeField]
        private Button m_NextPageButton;
        [SerializeField]
        [Tooltip("If the current text is running the next page button will act with skip function")]
        private bool m_NextPageActWithSkip;
        [SerializeField]
        private bool m_ShowDefaultNextPageButtonOnPause = true;
        [SerializeField]
        private LocalizedTextReplace m_LocalizedTextReplace;

        #endregion

        #region Functions

        private void Awake () {
            // Components
            m_ImageBackground = GetComponent<Image> ();
            // Both components are taken from this GameObject, and the writer may be absent.
            m_Writer = GetComponent<TextMeshProWriter> ();
        }

        private IEnumerator Start () {
            m_Text.gameObject.SetActive (false);
            m_NextPageButton.gameObject.SetActive (false);

            // The text stays hidden until the first frame has ended, so the whole passage is never
            // shown unpaged and the box is measured only after that frame.
            yield return new WaitForEndOfFrame ();

            m_Text.gameObject.SetActive (true);

            // The button is visible from the start only when it doubles as a skip control.
            if (!m_NextPageActWithSkip) {
                m_NextPageButton.gameObject.SetActive (false);
            }
            else {
                m_NextPageButton.gameObject.SetActive (true);
            }

            AnimateText (FormatForPageBreaks (GetText ()), true, true, null);
        }

        /// <summary>
        /// Returns the render text.
        /// </summary>
        public string GetText () {
            return m_Text.text;
        }

        public void SetTextAnchor (TextAlignmentOptions aTextAnchor) {
            m_Text.alignment = aTextAnchor;
        }

        /// <summary>
        /// Finds where the page breaks will be and inserts {wc} in the string at those positions.
        /// </summary>
        public string InsertPageBreaks (string inputString) {
            string outputString = inputString;
            List<string> paginatedStrings = new List<string> ();
            StringBuilder tempString = new StringBuilder ();

            // Tokenize string
            List<TextTagToken> tokens = TextTagParser.Tokenize (inputString);

            // Text box size
            Vector2 textContainerSize = m_Text.rectTransform.rect.size;
            float maxHeight = textContainerSize.y;

            // Find the renderer size
            m_Text.ForceMeshUpdate ();
            Vector2 size = m_Text.GetRenderedValues ();

            // Create a list to hold the character locations of where we need to insert {wc}s
            List<int> pages = new List<int> ();

            int currentPageCharacterCount = 0;
            // Check how the height is impacted
            foreach (TextTagToken token in tokens) {
                if (token.type == TokenType.Words) {

                    foreach (string s in token.paramList) {
                        // Split the string into words as well...
                        List<string> words = new List<string> ();
                        string temp = string.Empty;
                        for (int i = 0; i < s.Length; i++) {
                            temp += s[i];
                            // Each word keeps its trailing space so the rebuilt page measures like
                            // the original. The last piece is kept even without a space, and an
                            // empty string yields no words.
                            if (s[i] == ' ' || (i == s.Length - 1)) {
                                words.Add (temp);
                                temp = string.Empty;
                            }
                        }

                        for (int i = 0; i < words.Count; i++) {
                            string oldString = tempString.ToString ();

                            int nextWordLength = words[i].Length;

                            tempString.Append (words[i]);

                            // The width is the rendered width of the current text and the height
                            // is unconstrained, so the result is the wrapped height of the page so
                            // far.
                            Vector2 newSize = m_Text.GetPreferredValues (tempString.ToString (), size.x, 0);

                            float newHeight = newSize.y;
                            float newWidth = newSize.x;

                            // If the new height is too long, mark a page break before the latest word
                            if (newHeight > maxHeight) {
                                // The break goes before the word that overflowed, and that word
                                // starts the next page. A single word taller than the box still
                                // gets a page of its own.
                                pages.Add (currentPageCharacterCount);

                                // Create a new string for the next page, and add the latest word
                                tempString = new StringBuilder ();
                                tempString.Append (words[i]);
                            }

                            currentPageCharacterCount += nextWordLength;
                        }
                    }
                }
                else if (token.type == TokenType.Clear || token.type == TokenType.WaitForInputAndClear) {
                    // Start a new page
                    tempString = new StringBuilder ();
                }
            }

            // Now we have the total string, lets start printing it along with the {wc}s
            currentPageCharacterCount = 0;
            bool braces = false;
            for (int i = 0; i < outputString.Length; i++) {
                // With no breaks left, the rest of the string is kept unchanged, so a passage that
                // fits comes back as it went in.
                if (pages.Count == 0)
                    break;

                // Have to cater for the braces {} that might wrap the writter commands
                if (outputString[i] == '{') {
                    braces = true;
                }
                else if (!braces) {
                    // Offsets from the first pass count only word-token characters, while this
                    // pass counts characters outside braces. They line up only while every tag is
                    // written in braces.
                    if (currentPageCharacterCount == pages[0]) {
                        outputString = outputString.Insert (i, "{wc}");
                        // Remove the pages as we go on in the writter
                        pages.RemoveAt (0);

                        // Whenever there is an addition, the other pages need to have their character counts updated.
                        for (int j = 0; j < pages.Count; j++) {
                            // Each inserted "{wc}" is counted by this loop as four ordinary
                            // characters, because braces is only set when a '{' is read and the
                            // insertion happens after that check. Shifting the remaining offsets
                            // by the tag length keeps them aligned. For example, breaks at 10 and
                            // 20 make the second one fire at count 24.
                            pages[j] = (pages[j] + "{wc}".Length);
                        }
                    }
                    currentPageCharacterCount++;
                }
                else if (outputString[i] == '}') {
                    braces = false;
                }
            }

            return outputString;
        }

        public string FormatForPageBreaks (string inputString) {

            return InsertPageBreaks (inputString);
        }

        /// <summary>
        /// Sets the text from a localization key
        /// </summary>
        public void SetTextFromTranslationKey (int aTranslationKey) {
            m_LocalizedTextReplace.SetTranslationKey (aTranslationKey);
        }

        public void ShowNextPage () {
            m_Writer.OnNextLineEvent ();
        }

        /// <summary>
        /// Animates the text with the writer component.
        /// </summary>
        /// <param name='text'>
        /// A text.
        /// </param>
        /// <param name='clearPrevious'>
        /// The text replaces the current text.
        /// </param>
        /// <param name='waitForInput'>
        /// The text waits for manual input before continuing.
        /// </param>
        /// <param name='onComplete'>
        /// Callback function on complete.
        /// </param>
        public void AnimateText (string text, bool clearPrevious, bool waitForInput, System.Action onComplete) {
            StartCoroutine (AnimateTextCoroutine (text, clearPrevious, waitForInput, onComplete));
        }

        public IEnumerator AnimateTextCoroutine (string text, bool clearPrevious, bool waitForInput, System.Action onComplete) {

            // Without a writer on this GameObject nothing is written and onComplete is never
            // called.
            if (m_Writer != null) {

                // wait for previous text
                if (m_Writer.IsWriting || m_Writer.IsWaitingForInput) {
                    // A running or waiting writer is stopped and then polled until it is idle, so
                    // two writes never overlap.
                    m_Writer.Stop ();
                    while (m_Writer.IsWriting || m_Writer.IsWaitingForInput) {
                        yield return null;
                    }
                }
                yield return StartCoroutine (m_Writer.Write (text, clearPrevious, waitForInput, true, null, onComplete));
            }
        }

        public void OnInput () {

        }

        public void OnStart (AudioClip audioClip) {

        }

        public void OnPause () {
            if (onPauseForInput != null) {
                onPauseForInput.Invoke ();
            }

            if (m_ShowDefaultNextPageButtonOnPause && m_NextPageButton != null) {
                // Pauses that are not waits for input leave the button hidden.
                if (m_Writer.IsWaitingForInput) {
                    m_NextPageButton.gameObject.SetActive (true);
                }
            }
        }

        public void OnResume () {
            // When the button doubles as skip it stays visible while the text runs.
            if (m_NextPageButton != null && !m_NextPageActWithSkip) {
                m_NextPageButton.gameObject.SetActive (false);
            }
        }

        public void OnEnd (bool stopAudio) {

            if (onComplete != null) {
                onComplete ();
            }
        }

        public void OnGlyph () {

        }

        public void OnVoiceover (AudioClip voiceOverClip) {

        }

        #endregion
    }
}
