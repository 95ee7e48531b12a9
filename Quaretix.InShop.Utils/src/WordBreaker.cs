/*
 * Finds hyphenation points in a single word and cuts the word at one of them, using Czech prefixes
 * and vowel/consonant patterns. A hyphen-marked vocabulary, static and shared by all instances, is
 * parsed into a table of plain word to positions. split() looks the word up there after dropping a
 * leading space and trailing punctuation. If the word isn't found, it tests each inner character
 * with getCanBreakAt. Positions and HasSplits compute the list once per instance, and SplitWordAt
 * cuts the original-case word after a chosen position.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Utils {
    /// <summary>
    /// Provides functions for word splitting f. e. when some text is widen for better text justification
    /// </summary>
    public class WordBreaker {

        #region private members
        /// <summary>
        /// Defines standard breaking positions that are for specific words
        /// </summary>
        static string[] DefBreakingVocabulary = new string[] {
                        "za-škrt-ně-te",
                        "za-škrt-nout",
                        "za-škrt-nu-to",
                        "vlast-nost",
                        "vlast-nos-ti",
                        "vlast-nos-tí",
                        "vlast-nos-tmi",
                        "vlast-nos-tem",
                        "vlast-ní",
                        "zvý-raz-nit",
                        "umož-ňu-jí",
                        "umož-nit",
                        "zboží.cz",
                        "zbozi.cz",
                        "heu-re-ka.cz",
                        "vý-rob-ku",
                        "vý-rob-kem",
                        "ser-ver",
                        "ser-ve-ru",
                        "ser-ve-ro-vou",
                        "hod-no-ta",
                        "hod-no-tu",
                        "množ-ství"
                    };
        
        /// <summary>
        /// These are the trailing punctuation characters that split() skips, together with those
        /// accepted by belongsToWord.
        /// </summary>
        static char[] specialChars = new char[] { '.', ',', '/', '"' };
        static char[] vowels = new char[] { 'a', 'e', 'i', 'o', 'u', 'y', 'á', 'é', 'ě', 'í', 'ó', 'ú', 'ů', 'ý', 'ö', 'ä', 'ü' };
        static char[] consonants = new char[] { 'b', 'c', 'č', 'd', 'ď', 'f', 'g', 'h', 'j', 'k', 'l', 'm', 'n', 'ň', 'p', 'q', 'r', 'ř', 's', 'š', 't', 'ť', 'v', 'w', 'x', 'z', 'ž', 'ĺ', 'ľ', 'ŕ' };
        /// <summary>
        /// Prefixes are grouped by length, so isPrefix searches only the array that matches the
        /// candidate's length.
        /// </summary>
        static string[] prefixes2 = new string[] { "ob", "od", "do", "na", "ná", "ne", "po", "vy", "vý", "se", "ve", "vz", "za", "zá", "ze" };
        static string[] prefixes3 = new string[] { "bez", "ode", "nad", "nej", "pře", "při", "pří", "pro", "pod", "roz", "syn", "vze" };
        static string[] prefixes4 = new string[] { "beze", "nade", "pode", "před", "roze" };
        static string[] prefixes5 = new string[] { "přede" };
		private const int MAX_PREFIX_LEN = 5;



		/// <summary>
		/// Maps each vocabulary word, with its hyphens removed, to the index of the letter before
		/// each hyphen. The table is static, so setting BreakingVocabulary replaces it for every
		/// instance.
		/// </summary>
		static System.Collections.Generic.Dictionary<string, SplitPositionList> _vocabularyTable;

		static string[] _breakingVocabulary;
		string _word;
        string _originalWord;

		/// <summary>
		/// Stays null until Positions or HasSplits is first read. After that it is kept, so later
		/// vocabulary changes do not affect this instance.
		/// </summary>
		SplitPositionList _splitPositions;
		#endregion

		#region constructor/destructor
		/// <summary>
		/// Creates new instance
		/// </summary>
		/// <param name="word">Word to be splitted</param>
		public WordBreaker(string word) {
			_originalWord = word;
            _word = word.ToLower();

			// The defaults load only while no vocabulary is set. Assigning null makes the next
			// constructor reload them, but an empty array stays in place and turns the lookup off.
			if (_breakingVocabulary == null)
                setBreakingVocabulary(DefBreakingVocabulary);

		}
		#endregion

		#region public members

		/// <summary>
		/// Gets or sets word brekaing vocabulary. When its value is assigned, it immediatelly compute stored vocabulary and please use "-" to mark breaking positions
		/// </summary>
		public String[] BreakingVocabulary {
			get { return _breakingVocabulary; }
			set { setBreakingVocabulary(value); }
		}

		/// <summary>
		/// Checks whether there are break positions in word
		/// </summary>
		public bool HasSplits {
			get { return getHasSplits(); }
		}

		/// <summary>
		/// Gets every break position in word
		/// </summary>
		public SplitPositionList Positions {
			get {
				ensureSplit();
				return _splitPositions;
			}
		}

		/// <summary>
		/// Returns string where given position is breaked
		/// </summary>
		/// <param name="position"></param>
		/// <returns></returns>
		public SplitWordResult SplitWordAt(SplitPosition position) {
			SplitWordResult rval = new SplitWordResult();
			rval.Result = true;
            // Index is the last character of the left part, so it must leave at least one
            // character on the right. Example: "Funkční" at 3 gives "Funk-" and "ční". If the next
            // character is one of isSpecialChar's set, it moves to the left part instead of an
            // added hyphen, and a '-' is repeated on the right: "e-mail" at 0 gives "e-" and
            // "-mail".
            string leftPart = this._originalWord.Substring(0, position.Index + 1);
            string rightPart = this._originalWord.Substring(position.Index + 1);
            bool stroke = false;
            char ch = leftPart[leftPart.Length - 1];
			if (!isSpecialChar(ch)) { 
				if (isSpecialChar(rightPart[0])) {
                    leftPart = this._originalWord.Substring(0, position.Index + 2);
                    rightPart = this._originalWord.Substring(position.Index + 2);
                    if (leftPart[leftPart.Length - 1] == '-') stroke = true;
				} else
					leftPart += "-";
			} else {
                if (leftPart[leftPart.Length - 1] == '-') stroke = true;
            }
			rval.LeftPart = leftPart;
            if (stroke) rightPart = "-" + rightPart;
            rval.RightPart = rightPart;
			return rval;
		}
		#endregion

		#region primat split method
		private void split() {
			_splitPositions = new SplitPositionList();
			// trailingLetters ends as one plus the number of trailing punctuation characters, so
			// "server." gives 2. The length - 2 guard stops the count on very short words.
			int trailingLetters = 1;
			int start = 0;
			if (_word.Length > start && _word[start] == ' ') start++; //ignore start space
			while (trailingLetters < (_word.Length - 2) && (isSpecChar(_word[_word.Length - trailingLetters]) || belongsToWord(_word[_word.Length - trailingLetters])))
				trailingLetters++;

			if (_vocabularyTable != null) {
				// This keeps the characters from start through index length - trailingLetters:
				// "server." gives "server".
				string vocabularyWord = _word.Substring(start, (_word.Length - trailingLetters) - start + 1);
				if (_vocabularyTable.ContainsKey(vocabularyWord)) {
					// Vocabulary hits without a leading space return the shared list instance, so
					// the list from Positions is the same object for every such matching word.
					if (start == 0) {
						_splitPositions = _vocabularyTable[vocabularyWord];
						return;
					}
					// With a leading space, each vocabulary index is shifted by start so that it
					// points into _word.
					foreach (SplitPosition p in _vocabularyTable[vocabularyWord])
						_splitPositions.Add(new SplitPosition(p.Index + start, p.Probability));
					return;
				}
			}

            // i starts at 1 + start and stops before length - 1 - trailingLetters, so at least two
            // letters stay on each side. For "hodnota", i runs from 1 to 4, and a hit means a
            // break after character i.
            for (int i = 1 + start; i < _word.Length - 1 - trailingLetters; i++) {
                int probability;
				bool canBreak = getCanBreakAt(i, out probability);
				if (canBreak) {
					SplitPosition pos = new SplitPosition(i, probability);
					_splitPositions.Add(pos);
				}
			}
		}

		private bool isSpecChar(char c) {
			int pos = Array.IndexOf<char>(specialChars, c);
			return !(pos == -1);
		}

		

		/// <summary>
		/// Decides whether a break fits after _word[index]. It uses the previous, current and next
		/// characters plus up to two more, corArg3 and corAr4, which stay (char)0 (never a vowel)
		/// past the end. Only the returned flag makes split record a position. Any exception counts
		/// as no break.
		/// </summary>
		private bool getCanBreakAt(int index, out int probability) {
			bool probabilityHigh = false;
			char lastChar = _word[index - 1];
			char actChar = _word[index];
			char nextChar = _word[index + 1];
			char corArg3 = (char)0;
			char corAr4 = (char)0;
			bool isNextForLast = (index == (_word.Length - 2));
			probability = 0;


			try {
				if (!isNextForLast)
					corArg3 = _word[index + 2];
				if (index < (_word.Length - 3))
					corAr4 = _word[index + 3];
                bool isNextForFirst = (index == 1);
				string pstr = _word.Substring(0, index);
				probabilityHigh = false;
				bool actCharIsVowel = isVowel(actChar);
				    // Prefix rule: the text through index is a listed prefix, the next letter is
				    // not a vowel, and adding that letter does not give a longer prefix. So
				    // "nadpis" breaks after "nad" rather than "na", at 100 because 'i' follows.
				    if (!isNextForLast && !isVowel(nextChar) && isPrefix(pstr + actChar.ToString()) && (!isPrefix(pstr + actChar.ToString() + nextChar.ToString()) || isVowel(nextChar))) {
					probabilityHigh = true;
					if (isVowel(corArg3)) { probability = 100; } else { probability = 50; }
				} else
					if (pstr == "ch") return false;
				else
					if (actChar == 'c' && nextChar == 'h') return false;
				else {
					// Before this, c followed by h is kept together, and index 2 of a word
					// starting with "ch" is rejected. wordEnd is the rest after index, trimmed and
					// without one final separator, so a trailing "ch" or "ch." also blocks the
					// break.
					String wordEnd = _word.Substring(index + 1).Trim();
					if (wordEnd.Length > 0 && isSentenceSeparator(wordEnd[wordEnd.Length - 1])) wordEnd = wordEnd.Substring(0, wordEnd.Length - 1);
					if (wordEnd == "ch") return false;
					// "funkční" at index 3 has 'n' before it, so it gives "funk-ční" at 100. A
					// vowel before the cut blocks it.
					if (wordEnd == "ční")
						if (!isVowel(lastChar)) {
							probabilityHigh = true;
							probability = 100;
						} else { }
					else
						if (!isNextForFirst && !isNextForLast && isVowel(lastChar) && !actCharIsVowel && !isVowel(nextChar) && isVowel(corArg3))
						if (!isPrefix(pstr)) /*antidegradace => antide-gra-da-ce*/
						{
							// The pattern vowel, two non-vowels, vowel splits between the
							// consonants unless the text before index is a prefix. "hodnota" at 2
							// gives "hod-nota" at 100. This rule is skipped at index 1 and at the
							// next-to-last index.
							probabilityHigh = true;
							probability = 100;
						}
						else { }
					else if (actCharIsVowel && !isVowel(nextChar))
						if (isVowel(corArg3) || !isVowel(corAr4)) {
							// A vowel followed by a non-vowel breaks after the vowel at 50 if the
							// third character is a vowel or the fourth is not. "hodnota" at 4
							// gives "hodno-ta".
							probabilityHigh = true;
							probability = 50;
						}
						else { }
					else
						if (!isNextForLast && isVowel(actChar) && isVowel(lastChar) && !isVowel(nextChar)) {
							probabilityHigh = false;
							probability = 50;
						}
					else { }
				}
				return probabilityHigh;
			}
			catch (Exception) {
				return false;
			}
		}

		private bool getHasSplits() {
			ensureSplit();
			return _splitPositions.Count > 0;
		}

		
		/// <summary>
		/// Positions and HasSplits both come through here, so split runs at most once per instance.
		/// </summary>
		private void ensureSplit() {
			if (_splitPositions == null) split();
		}

		/// <summary>
		/// Rebuilds the shared table from scratch, and a null or empty value leaves it null.
		/// Dictionary.Add throws if two entries match once their hyphens are removed, as "ser-ver"
		/// and "serv-er" would.
		/// </summary>
		private void setBreakingVocabulary(string[] value) {
			_breakingVocabulary = value;
			_vocabularyTable = null;
			if (value != null && value.Length != 0) {
				_vocabularyTable = new Dictionary<string, SplitPositionList>();
				foreach (string item in _breakingVocabulary) {
					string processingStr = item;
					SplitPositionList resultList = readMarkedBreakingPositions(ref processingStr);
					if (resultList != null) {
						_vocabularyTable.Add(processingStr, resultList);
					}
				}
			}
		}

        /// <summary>
        /// Jeslie se index pocita na slova bez zaskrtavacu => -1index je na slovo s zaskrtavaci
        /// Jeslie se index pocita na slova se zaskrtavaci => 0 je na prvni pozici, i jeslie je v nem [na zacatku] zaskrtavac 
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
		private SplitPositionList readMarkedBreakingPositions(ref string word) {
			// idx is the index of the last letter copied, so each '-' records the letter before
			// it. "ser-ver" becomes "server" with position 2 at 100, and a leading '-' records -1.
			int idx = -1;
            string newWord = string.Empty;
			SplitPositionList positionList = new SplitPositionList();
			for (int processed = 0; processed < word.Length; processed++) {
				if (word[processed] == '-') {
					SplitPosition pos = new SplitPosition(idx, 100);
					positionList.Add(pos);
				}
				else {
					idx++;
                    newWord += word[processed].ToString();
				}
			}
			word = newWord;
			return positionList;
		}

        private bool isVowel(char c) {
            int pos = Array.IndexOf<char>(vowels, c);
            return pos >= 0;
        }

        public static bool isSentenceSeparator(char c) {
            switch (c) {
                case ',' :
                case '.' :
                case '?' :
                case '!' :
                case ';' :
                case ':' :
                    return true;
            }

            return false;
        }

        public static bool belongsToWord(char c) {
            switch (c) {
                case '\"' :
                case '_' :
                case '%' :
                case '\'' :
                case ')' :
                    return true;
            }

            return false;
        }

        /// <summary>
        /// These are the hyphen-like separators SplitWordAt checks. They differ from specialChars,
        /// which split uses through isSpecChar.
        /// </summary>
        public static bool isSpecialChar(char c) {
            switch (c) {
                case '/':
                case '|':
                case '\\':
                case '-':
                case '–':
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only lengths 2 to 5 are looked up, so a single letter or anything longer is never a
        /// prefix.
        /// </summary>
        private bool isPrefix(string w) {
            if (w.Length <= MAX_PREFIX_LEN) {
                int position = -1;
                switch (w.Length) {
                    case 5:
                        position = Array.IndexOf<string>(prefixes5, w);
                        break;
                    case 4:
                        position = Array.IndexOf<string>(prefixes4, w);
                        break;
                    case 3:
                        position = Array.IndexOf<string>(prefixes3, w);
                        break;
                    case 2:
                        position = Array.IndexOf<string>(prefixes2, w);
                        break;
                }
                return position >= 0;
            }

            return false;
        }

		#endregion

    }

	/// <summary>
	/// Represents position of break in word.
	/// </summary>
	public class SplitPosition {
		/// <summary>
		/// The index is counted in the lower-cased word, including any leading space. The
		/// probability is 100 from the vocabulary and 100 or 50 from the rules.
		/// </summary>
		private int _index;
		private int _probability;
		/// <summary>
		/// Creates a new instance
		/// </summary>
		/// <param name="index">Position in word</param>
		/// <param name="probability">the higher, the better and more sure</param>
		public SplitPosition(int index, int probability) {
			_index = index;
			_probability = probability;
		}

		/// <summary>
		/// Position in word
		/// </summary>
		public int Index { get { return _index; } }

		/// <summary>
		/// The higher, the better and more sure hit is. From 0 to [...]
		/// </summary>
		public int Probability { get { return _probability; } }
	}


	/// <summary>
	/// List-ish collection of BreakingPosition instances
	/// </summary>
	public class SplitPositionList : System.Collections.Generic.List<SplitPosition> {

    }
}
