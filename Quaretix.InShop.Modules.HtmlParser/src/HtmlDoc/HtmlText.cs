/*
 * Text node that holds its content in value, renders it entity-encoded and does the real work of
 * truncated copying. Its CopyFirst trims a copy of the text against the shared context's sentence,
 * word and character budgets, in that order, updates those budgets and may append the Etc marker
 * itself. isSentenceEnded tells whether a text fragment closes its sentence, so that an open
 * sentence can continue in the next text node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KeyValuePair = System.Collections.Generic.KeyValuePair<string, string>;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    class HtmlText : HtmlNode
    {
        public string value;
        public HtmlText(string value)
        {
            this.value = value;
            _nodeType = HtmlNodeTypeEnum.TEXT;
        }
        public override string ToString()
        {
            return "TEXT: " + value;
        }

        /// <summary>
        /// Renders value with entities encoded; any stored raw markup is ignored for text.
        /// </summary>
        protected override string getOuterHtml()
        {
            return encodeEntities(value, false);
        }
        protected override HtmlNode getNew()
        {
            return new HtmlText(value);
        }
        protected override HtmlNode getNewSimple(SimpleHtmlOptions simpleOptions)
        {
            return new HtmlText(value);
        }
        protected override string getInnerText()
        {
            return value;
        }
        /// <summary>
        /// Returns a copy of this text node shortened to fit what is left of the context budgets;
        /// each budget is skipped when it is at zero or still unlimited.
        /// </summary>
        internal override HtmlNode CopyFirst(HtmlDocument targetDoc, HtmlNode parentNode, CopyFirstContext context)
        {
            HtmlText node = getNew() as HtmlText;
            bool shortened = false;
            // Sentence step: splits the text into at most RemainsSentences pieces, passing the
            // length of any sentence left open by earlier text. If the text is cut, the pieces are
            // joined with spaces and the budget drops to zero. Otherwise the count is subtracted
            // and, if the last piece is unfinished, one is given back because that sentence is
            // still open. For example, with a budget of 3 and the pieces "A." and "Hello wor", the
            // result is 3 - 2 + 1 = 2 and LastSentenceLen is 9.
            if (context.RemainsSentences > 0 && context.RemainsSentences < int.MaxValue)
            {
                int lastSentenceLen = context.LastSentenceLen;
                if (!context.LastSentenceEnded) lastSentenceLen = context.LastSentenceLen;
                string[] sentences = Functions.SplitSentences(node.value, context.RemainsSentences, targetDoc.SenteceSplitOptions, lastSentenceLen, out shortened);
                if (sentences.Length > 0)
                {
                    if (shortened)
                    {
                        node.value = string.Join(" ", sentences);
                        context.RemainsSentences = 0;
                        context.Shortened = true;
                    }
                    else
                    {
                        context.RemainsSentences -= sentences.Length;
                        string lastSentence = sentences[sentences.Length - 1];
                        bool newSentence = sentences.Length == 1;
                        bool sentenceFinished = isSentenceEnded(lastSentence);
                        if (!sentenceFinished)
                        {
                            context.RemainsSentences++;
                            // The open sentence restarts from this piece when the previous
                            // sentence ended or this text held more than one piece; otherwise this
                            // text continues the same open sentence and its length is added.
                            if (context.LastSentenceEnded || !newSentence) context.LastSentenceLen = lastSentence.Length;
                            else context.LastSentenceLen += lastSentence.Length;
                        }
                        context.LastSentenceEnded = sentenceFinished;

                    }
                }
            }
            // Word step, applied to the text as the sentence step may have cut it; a cut keeps the
            // allowed words, joined by single spaces, and zeroes the budget.
            if (context.RemainsWords > 0 && context.RemainsWords < int.MaxValue)
            {

                string[] words = Functions.SplitWords(node.value, context.RemainsWords, targetDoc.WordsSplitOptions, out shortened);
                if (words.Length > 0)
                {
                    if (shortened)
                    {
                        node.value = string.Join(" ", words);
                        context.RemainsWords = 0;
                        context.Shortened = true;
                    }
                    else context.RemainsWords -= words.Length;
                }
            }
            // Character step, a plain prefix cut: with 5 characters left, "Hello world" becomes
            // "Hello" and the budget becomes 0.
            if (context.RemainsChars > 0 && context.RemainsChars < int.MaxValue)
            {
                if (node.value.Length > context.RemainsChars)
                {
                    node.value = node.value.Substring(0, context.RemainsChars);
                    context.RemainsChars = 0;
                    context.Shortened = true;
                    shortened = true;
                }
                else context.RemainsChars -= node.value.Length;
            }
            // shortened holds the result of the last split that ran, or true after a character
            // cut. Without EtcLink, the marker is appended straight to the text, with a leading
            // space unless it starts with a period; with EtcLink, the list copier adds it as a
            // link instead.
            if (shortened)
            {
                if (!string.IsNullOrEmpty(context.Options.Etc))
                {
                    if (string.IsNullOrEmpty(context.Options.EtcLink))
                    {
                        string etc = context.Options.Etc;
                        if (!etc.StartsWith(".")) etc = " " + etc;
                        node.value += etc;
                        context.EtcAdded = true;
                    }
                }
            }
            return node;
        }

        /// <summary>
        /// Trims the fragment and checks its last character with isSentenceSeparator. If that
        /// fails, it trims the last five characters, or fewer if the fragment is shorter, with
        /// trimSentenceEnd and checks the character left at the end. Empty or whitespace-only input
        /// returns false.
        /// </summary>
        private bool isSentenceEnded(string sentence)
        {
            string sent = sentence.Trim();
            if (!string.IsNullOrEmpty(sent))
            {
                string lastChar = sent[sent.Length - 1].ToString();
                bool isSeparator = Functions.isSentenceSeparator(lastChar);
                if (!isSeparator)
                {
                    if (sent.Length > 5) lastChar = sent.Substring(sent.Length - 5);
                    else lastChar = sent;
                    lastChar = Functions.trimSentenceEnd(lastChar);
                    if (lastChar.Length > 1) lastChar = lastChar.Substring(lastChar.Length - 1);
                    isSeparator = Functions.isSentenceSeparator(lastChar);
                }
                return isSeparator;
            }
            return false;
        }
    }
}
