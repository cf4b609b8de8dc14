/*
 * Shows narrative text through a Writer component on the same GameObject. It splits the text into
 * pages that fit the Text rect by inserting {wc} tags before words that would overflow. Start
 * hides the next-page button and animates the Text's current content after paging; AnimateText
 * stops any running write or input wait before starting new text. As an IWriterListener, OnPause
 * raises onPauseForInput and shows the next-page button, OnResume hides it, and OnEnd raises
 * onComplete. OnWidgetAwake must have cached the Writer and background Image before animating or
 * skinning.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using LanvaTia.App.Localization;

namespace LanvaTia.Widget
{
    public class WNarrativeTextArea : UIWidget, IWriterListener
    {
        [SerializeField]
        private Text m_Text;

        private Image m_ImageBackground;

        private Writer m_Writer;

        [SerializeField]
        private Button m_NextPageButton;

        [SerializeField]
        private LocalizedTextReplace m_LocalizedTextReplace;

        [SerializeField]
        private bool m_ShowDefaultNextPageButtonOnPause = true;

        public delegate void NarrativeTextDelegate();
        /// <summary>
        /// Raised from OnPause on every pause, whether or not the next-page button is shown.
        /// </summary>
        public NarrativeTextDelegate onPauseForInput;
        public NarrativeTextDelegate onComplete;

        // Use this for initialization
        void Start()
        {
            // Hiding the button first means it only appears once OnPause finds the Writer waiting
            // for input.
            m_NextPageButton.gameObject.SetActive(false);
            // Insert the Page Break Token in the Output when needed
            AnimateText(FormatForPageBreaks(GetText()), true, true, null);
        }

        public string GetText()
        {
            return m_Text.text;
        }

        public void SetTextAnchor(TextAnchor aTextAnchor)
        {
            m_Text.alignment = aTextAnchor;
        }

        /// <summary>
        /// Builds the paged string in two passes. The first measures, word by word, which visible
        /// character starts each overflowing page. The second copies those positions into the raw
        /// string, where tags in braces are not counted.
        /// </summary>
        public string InsertPageBreaks(string inputString)
        {
            string result = inputString;

            List<int> listInputStringCharacterIndexOfInsertPageBreak = new List<int>();

            StringBuilder currentString = new StringBuilder();

            List<TextTagToken> textTagTokens = TextTagParser.Tokenize(inputString);

            // The rect height is the page limit; measuring uses the Text's own generation settings
            // with the scale factor forced to 1.
            Vector2 contextSize = m_Text.rectTransform.rect.size;
            TextGenerationSettings textGenerationSettings = m_Text.GetGenerationSettings(contextSize);
            textGenerationSettings.scaleFactor = 1.0f;
            TextGenerator textGenerator = m_Text.cachedTextGeneratorForLayout;
            var heightLimit = contextSize.y;

            int currentIndex = 0;
            foreach (TextTagToken aToken in textTagTokens)
            {
                if (aToken.type == TokenType.Words)
                {
                    foreach (string aParam in aToken.paramList)
                    {
                        // Splits the parameter into chunks that each keep their trailing space,
                        // with the last chunk ending at the final character; "to be" gives "to "
                        // and "be".
                        List<string> subStringsByWord = new List<string>();
                        string tempCharHolder = string.Empty;
                        for (int ii = 0; ii < aParam.Length; ++ii)
                        {
                            tempCharHolder += aParam[ii];
                            if (aParam[ii] == ' ' || ii == aParam.Length - 1)
                            {
                                subStringsByWord.Add(tempCharHolder);
                                tempCharHolder = string.Empty;
                            }
                        }

                        for (int ii = 0; ii < subStringsByWord.Count; ++ii)
                        {
                            string lastString = currentString.ToString();
                            int lastLength = subStringsByWord[ii].Length;
                            currentString.Append(subStringsByWord[ii]);
                            var h = textGenerator.GetPreferredHeight(currentString.ToString(), textGenerationSettings);
                            var w = textGenerator.GetPreferredWidth(currentString.ToString(), textGenerationSettings);

                            // When adding this chunk pushes the preferred height past the limit,
                            // the break goes before the chunk: its start index is recorded and the
                            // chunk opens a fresh page. With room for two lines, the first chunk
                            // that wraps onto a third line moves to a new page.
                            if (h > heightLimit)
                            {
                                listInputStringCharacterIndexOfInsertPageBreak.Add(currentIndex);
                                currentString = new StringBuilder();
                                currentString.Append(subStringsByWord[ii]);
                            }

                            // Counted after the check, so the recorded index is where the chunk
                            // starts, not where it ends.
                            currentIndex += lastLength;
                        }
                    }
                }
                else if (aToken.type == TokenType.Clear || aToken.type == TokenType.WaitForInputAndClear)
                {
                    // Clear tokens start an empty page, so text after them is measured from the
                    // top.
                    currentString = new StringBuilder();
                }
            }

            currentIndex = 0;
            bool onCurlyBraces = false;
            // Insert the Page Break Tokens in the output string
            for (int aCharIndex = 0; aCharIndex < result.Length; ++aCharIndex)
            {
                if (listInputStringCharacterIndexOfInsertPageBreak.Count == 0)
                {
                    break;
                }

                if (result[aCharIndex] == '{')
                {
                    onCurlyBraces = true;
                }
                else if (!onCurlyBraces)
                {
                    // Only characters outside braces advance the count, matching the visible-text
                    // indices from the first pass.
                    if (currentIndex == listInputStringCharacterIndexOfInsertPageBreak[0])
                    {
                        result = result.Insert(aCharIndex, "{wc}");

                        // Remove the first substitued character
                        listInputStringCharacterIndexOfInsertPageBreak.RemoveAt(0);

                        // Update the list given the string was inserted into the result
                        for (int ii = 0; ii < listInputStringCharacterIndexOfInsertPageBreak.Count; ++ii)
                        {
                            // After the insert, the loop walks the new tag's characters as
                            // ordinary text and counts them. Pending indices therefore move up by
                            // the tag's length to stay aligned: a break due at count 20, with one
                            // inserted at count 10, is matched at count 24.
                            listInputStringCharacterIndexOfInsertPageBreak[ii] = listInputStringCharacterIndexOfInsertPageBreak[ii] + "{wc}".Length;
                        }
                    }
                    currentIndex += 1;
                }
                else if (result[aCharIndex] == '}')
                {
                    onCurlyBraces = false;
                }
            }

            return result;
        }

        public string FormatForPageBreaks(string inputString)
        {
            return InsertPageBreaks(inputString);
        }

        public void SetTextFromTranslationKey(int aTranslationKey)
        {
            m_LocalizedTextReplace.SetTranslationKey(aTranslationKey);
        }

        public void ShowNextPage()
        {
            m_Writer.OnNextLineEvent();
        }

        public void AnimateText(string text, bool clearPrevious, bool waitForInput, Action onComplete)
        {
            StartCoroutine(AnimateTextCoroutine(text, clearPrevious, waitForInput, onComplete));
        }

        public IEnumerator AnimateTextCoroutine(string text, bool clearPrevious, bool waitForInput, Action onComplete)
        {
            if (m_Writer != null)
            {
                // A running or paused write is stopped, and this coroutine waits frame by frame
                // until the Writer is idle before starting the new text.
                if (m_Writer.IsWriting || m_Writer.IsWaitingForInput)
                {
                    m_Writer.Stop();
                    while (m_Writer.IsWriting || m_Writer.IsWaitingForInput)
                    {
                        yield return null;
                    }
                }

                // Yielding the Writer's coroutine keeps this one alive until writing finishes. The
                // Action goes to Write and is separate from the onComplete field raised by OnEnd.
                // Nothing happens without a Writer.
                yield return StartCoroutine(m_Writer.Write(text, clearPrevious, waitForInput, true, null, onComplete));
            }
        }

        internal override void OnWidgetAwake()
        {
            m_ImageBackground = GetComponent<Image>();
            m_Writer = GetComponent<Writer>();
        }

        internal override void OnWidgetStart()
        {
        }

        internal override void UpdateWidget()
        {
        }

        internal override void UpdateWidgetSkin(WidgetSkin aWidgetSkin)
        {
            m_ImageBackground.color = aWidgetSkin.widgetColors.colorWidgetBackground;
            m_ImageBackground.sprite = aWidgetSkin.GetDialogBackground(0);
        }

        #region IWriterListener

        public void OnInput()
        {
        }

        public void OnStart(AudioClip audioClip)
        {
        }

        public void OnPause()
        {
            if (onPauseForInput != null)
            {
                onPauseForInput();
            }
            // The button appears only when enabled in the inspector, assigned, and the Writer is
            // actually waiting for input.
            if (m_ShowDefaultNextPageButtonOnPause && m_NextPageButton != null && m_Writer.IsWaitingForInput)
            {
                m_NextPageButton.gameObject.SetActive(true);
            }
        }

        public void OnResume()
        {
            if (m_NextPageButton != null)
            {
                m_NextPageButton.gameObject.SetActive(false);
            }
        }

        public void OnEnd(bool stopAudio)
        {
            if (onComplete != null)
            {
                onComplete();
            }
        }

        public void OnGlyph()
        {
        }

        public void OnVoiceover(AudioClip voiceOverClip)
        {
        }

        #endregion
    }
}
