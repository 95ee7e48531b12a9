/*
 * Splits condition strings at boolean operators with SplitByOperator, and splits one comparison
 * into left operand, operator and right operand with Split2ArgsByCompareOperator. SplitByOperator
 * calls getNextPart in a loop. getNextPart either takes a bracketed group, whose end
 * getNextPosition finds by counting brackets, or scans forward for an operator with
 * getOperatorOnPosition while skipping quoted text. The operator kind found first is passed by ref
 * through every call, so a later operator of the other kind stops the splitting and leaves the
 * remainder as one part. Split2ArgsByCompareOperator is static and runs its own per-character
 * state machine with no shared state.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    /// <summary>
    /// Has no instance fields; all scanning state lives in locals and in ExpressionContext objects
    /// created per call, so calls do not influence each other.
    /// </summary>
    class BooleanExpression
    {

        /// <summary>
        /// Returns the index just past the token that begins at startPos and updates context on the
        /// way. In quoted mode it jumps past the next matching quote and returns to normal mode; if
        /// no quote follows, IndexOf gives -1 and the result is 0. A space with no brackets open
        /// advances one character. An opening quote switches to quoted mode and recurses from the
        /// next character. Otherwise it counts round brackets and returns the index after the ')'
        /// that brings the count to zero, or -1 if that never happens.
        /// </summary>
        private int getNextPosition(string value, int startPos, ExpressionContext context)
        {
            if (context.type == ContextType.quotedValue)
            {
                int nextQout = value.IndexOf(context.quot, startPos);
                context.type = ContextType.normal;
                return nextQout + 1;
            }
            else
            {
                char ch = value[startPos];
                if (ch == ' ' && context.openedBrackets == 0)
                {
                    return startPos + 1;
                }
                else if ((ch == '\'' || ch == '"') && context.openedBrackets == 0)
                {
                    context.type = ContextType.quotedValue;
                    context.quot = ch;
                    int pos = startPos + 1;
                    return getNextPosition(value, pos, context);
                }
                else
                {
                    // getNextPart calls this with openedBrackets already at 1 and startPos just
                    // after '('. For "(a or b) and c" the ')' at index 7 drops the count to zero,
                    // so 8 is returned.
                    for (int i = startPos; i < value.Length; i++)
                    {
                        char ch2 = value[i];
                        if (ch2 == '(') context.openedBrackets++;
                        else if (ch2 == ')')
                        {
                            context.openedBrackets--;
                            if (context.openedBrackets == 0) return i + 1; //pokud jsem zavrel prvni zavorku v kontextu, jde o konec dotazu!
                        }
                    }
                    return -1;
                }
            }
        }

        private int getOpPosition(string value, int startPos)
        {
            return -1;
        }

        /// <summary>
        /// Maps trimmed operator text to a kind: "or" and "||" give OR, while "and", "&amp;&amp;",
        /// the empty string and any unrecognised text give AND.
        /// </summary>
        private BooleanOperator strToOperator(string value)
        {
            switch (value)
            {
                case "":
                case "and":
                case "&&":
                    return BooleanOperator.AND;
                case "or":
                case "||":
                    return BooleanOperator.OR;
                default: return BooleanOperator.AND;
            }
        }


        /// <summary>
        /// Vycti dalsi cast boolean vyrazu a vystup posune o dalsi mezeru
        /// </summary>
        /// <param name="value"></param>
        /// <param name="startPos"></param>
        /// <param name="nextPos"></param>
        /// <returns></returns>
        private string getNextPart(string value, int startPos, out int nextPos, ref BooleanOperator? op)
        {
            // getNextPart returns the operand that starts at startPos and sets nextPos to where
            // the following operand starts. op carries the operator kind seen so far: the first
            // operator found sets it, and a later operator of the same kind ends the part
            // normally. An operator of the other kind makes the whole remainder from startPos one
            // part and sets nextPos to value.Length. value[startPos] is read first, so startPos
            // must lie inside the string.
            int pos = 0;
            // A part that starts with '(' runs to its matching ')'. Its text is returned without
            // the brackets only when an operator follows the ')'.
            if (value[startPos] == '(')
            {
                ExpressionContext context = new ExpressionContext();
                context.openedBrackets++;
                pos = getNextPosition(value, startPos + 1, context);
                nextPos = pos + 1;
                // The operator is tested right after the ')'. For "(a or b) and c", pos is 8 and "
                // and " matches there, so nextPos becomes 13 and op becomes AND. The part returned
                // is the 6 characters "a or b", taken with length pos - startPos - 2.
                BooleanOperator? testOp = getOperatorOnPosition1(value, pos, out int opLen);
                if (testOp.HasValue)
                {
                    nextPos = pos + opLen;
                    if (!op.HasValue)
                    {
                        op = testOp.Value;
                        return value.Substring(startPos + 1, pos - startPos - 1 - 1);
                    }
                    else
                    {
                        if (op == testOp) return value.Substring(startPos + 1, pos - startPos - 1 - 1);
                        // Mixed operators: for "a and (b) or c" the first call sets op to AND and
                        // returns "a". Here " or " after "(b)" is OR, so "(b) or c" comes back
                        // whole and the split ends.
                        nextPos = value.Length;
                        return value.Substring(startPos);
                    }
                }
                else
                {

                    // With no operator after the group, the remainder keeps its brackets, so "(a
                    // or b)" stays "(a or b)", and nextPos stays pos + 1.
                    string result = value.Substring(startPos);
                    return result;
                }

            }
            else
            {
                // Unbracketed part: the scan runs until an operator is found, and quoted text is
                // jumped over so operators inside quotes never match.
                for (int i = startPos; i < value.Length; i++)
                {
                    //preskocim retezec v uvozovkach
                    if (value[i] == '\'' || value[i] == '"')
                    {
                        ExpressionContext context = new ExpressionContext();
                        context.quot = value[i];
                        context.type = ContextType.quotedValue;
                        // getNextPosition returns the index after the closing quote, or 0 when
                        // none follows; the next step turns 0 into value.Length so the scan ends.
                        // The operator test below then runs at the character after the quote,
                        // before the loop increments i.
                        i = getNextPosition(value, i + 1, context);
                        if (i <= 0) i = value.Length;
                    }


                    BooleanOperator? testOp = getOperatorOnPosition(value, i, out int opLen);
                    if (testOp.HasValue)
                    {
                        nextPos = i + opLen;
                        // An operator spelled with a leading ')' (")and", ")or", ")&&") leaves
                        // that ')' in the part when a '(' was opened after startPos. For "f(x)and
                        // y" the match at i = 3 gives partLen 4, so "f(x)" is returned and nextPos
                        // is 7, past ")and".
                        int partLen = value[i] == ')' && value.IndexOf('(', startPos, i - startPos) >= 0 ? i - startPos + 1 : i - startPos;
                        if (!op.HasValue)
                        {
                            op = testOp.Value;
                            return value.Substring(startPos, partLen);
                        }  
                        else
                        {
                            if (op == testOp) return value.Substring(startPos, partLen);
                            nextPos = value.Length;
                            return value.Substring(startPos);
                        }
                    }
                }

                // No operator remains, so the rest of the string is the last part.
                nextPos = value.Length;
                return value.Substring(startPos);
            }
        }

        /// <summary>
        /// Checks whether one of the listed spellings starts exactly at startPos, in array order,
        /// and returns the first match. The length test is strict, so at least one character must
        /// follow; an operator at the very end of the string is not recognised. operatorLen is how
        /// far to skip: a leading ')' counts, but a trailing '(' does not, so the next part still
        /// starts with its bracket (" and(" gives 4).
        /// </summary>
        private BooleanOperator? getOperatorOnPosition(string value, int startPos, out int operatorLen)
        {
            operatorLen = 0;
            // Word operators appear here only with a space or bracket on each side, so the letters
            // "and" inside a word such as "band" do not match.
            string[] ops = new string[] { " and ", " or ", "&&", "||", ")and", ")or", " and(", " or(", " &&", ")&&" };
            foreach (string op in ops)
            {
                if (value.Length > startPos + op.Length) //test, jestli mam v necem platnym, kdyz v dane pozici..
                {
                    string test = value.Substring(startPos, op.Length);
                    if (test == op)
                    {
                        operatorLen = op.Length;
                        if (test.StartsWith(")")) test = test.Substring(1);
                        if (test.EndsWith("("))
                        {
                            test = test.Substring(0, test.Length - 1);
                            operatorLen--;
                        }
                        BooleanOperator operatorInner = strToOperator (test.Trim());
                        return operatorInner;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Used right after a ')' that getNextPosition has already consumed, where the operator may
        /// follow with no space. It therefore also accepts "and " and "or " without a leading
        /// space. Matching works as in getOperatorOnPosition: first hit in array order, at least
        /// one character must follow, and a trailing '(' is left to the next part.
        /// </summary>
        private BooleanOperator? getOperatorOnPosition1(string value, int startPos, out int operatorLen)
        {
            operatorLen = 0;
            //posledni 2 pokud znam uz asi jsem uvnitr zavorek...
            string[] ops = new string[] { "and ", "or ", "&&", "||", "and(", "or(", "and(", " and(", " and ", " or ", " or(" }; 
            foreach (string op in ops)
            {
                if (value.Length > startPos + op.Length) //test, jestli mam v necem platnym, kdyz v dane pozici..
                {
                    string test = value.Substring(startPos, op.Length);
 
                    if (test == op)
                    {
                        operatorLen = op.Length;
                        if (test.StartsWith(")")) test = test.Substring(1);
                        if (test.EndsWith("("))
                        {
                            test = test.Substring(0, test.Length - 1);
                            operatorLen--;
                        }
                        BooleanOperator operatorInner = strToOperator(test.Trim());
                        return operatorInner;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Rozdeli vyraz na casti. V foundOperator vraci vysledny operator, ktery v nem mohl byt nalezem (pokud byl)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="foundOperator"></param>
        /// <returns></returns>
        public string[] SplitByOperator(string value, out BooleanOperator foundOperator)
        {
            // AND is what the caller gets when no operator is found and the input comes back as
            // one part.
            foundOperator = BooleanOperator.AND;
            int startPos = 0;
            int nextPos;
            List<string> results = new List<string>();
            // op starts unset and is passed by ref to every getNextPart call, so the first
            // operator found decides the kind for the whole split.
            BooleanOperator? op = null;
            // Each pass consumes one part, and empty parts are dropped. The input must not be
            // empty, since getNextPart reads its first character. Example: "a or b or c" gives
            // "a", "b", "c" with OR, and the last part is taken once no operator can follow it.
            while (true)
            {
                string part = getNextPart(value, startPos, out nextPos, ref op);
                startPos = nextPos;
                if (op != null) foundOperator = op.Value;
                if (!string.IsNullOrEmpty(part)) results.Add(part);

                if (nextPos >= value.Length) break;
            }
            return results.ToArray();
        }

        /// <summary>
        /// Rozdeli vyraz na prvni cast - hodnotu, operator a druhou cast
        /// </summary>
        public static void Split2ArgsByCompareOperator(string value, bool useBracketingInArg1, bool useBracketingInArg2, bool useQuotesInArg1, bool useQuotesInArg2, out string arg1, out string arg2, out string op)
        {

            // Walks the string once in three phases: left operand, operator, right operand. Quote
            // and bracket handling for each operand is enabled by its own flag. For "a==b" the
            // first '=' ends arg1 and starts op, the second '=' is appended, and 'b' starts arg2,
            // giving "a", "==", "b". An empty input leaves all three outputs empty.
            arg1 = string.Empty;
            arg2 = string.Empty;
            op = string.Empty;
            // !=, >=, <= !, <, >, ==

            bool hasArg2Whitespaces = false;
            bool hasArg2Value = false;
            bool parsingArg1 = true;
            bool parsingOperator = false;
            bool parsingArg2 = false;

            // These depth counters are shared by both operands. While either is above zero,
            // operator characters and whitespace count as operand text, so with
            // useBracketingInArg1 the input "f(a b)=1" gives arg1 "f(a b)", op "=" and arg2 "1".
            // Decrements are guarded, so the counters never drop below zero.
            int brackets1 = 0; // [xxx]
            int brackets2 = 0; // (xxx)

            const char square1 = '[';
            const char square2 = ']';
            const char bracketed1 = '(';
            const char bracketed2 = ')';

            // While isQuoted is set, each character is copied unchanged into the current operand
            // until the same quote character appears again. The quotes themselves stay in the
            // operand.
            bool isQuoted = false;
            char quot = '\0';
            // Lets the operator phase tell whitespace that ends an operator from whitespace that
            // comes before it.
            char prevChar = '\0';

            for (int i = 0; i < value.Length; i++)
            {
                char currentChar = value[i];
                if (!isQuoted)
                {
                    //znaky operatoru nebo mezera mimo zavorky
                    if ((currentChar == '!' || currentChar == '=' || currentChar == '>' || currentChar == '<' || Functions.isWhiteSpace(currentChar)) && brackets1 <= 0 && brackets2 <= 0)
                    {
                        //jdu v parsingu left operand

                        if (parsingArg1)
                        {
                            //prva medzera oznacuje, ze mam uz ukladat len hodnotu doprava ci do operatora
                            if (Functions.isWhiteSpace(currentChar))
                            {
                                // Whitespace ends arg1 without adding anything to op, while an
                                // operator character ends arg1 and becomes the first character of
                                // op.
                                parsingArg1 = false;
                                parsingOperator = true;
                            }
                            else
                            {
                                //budem parsovat operator
                                parsingOperator = true;
                                parsingArg1 = false;
                                if (!Functions.isWhiteSpace(currentChar)) op += currentChar;

                            }
                        }
                        else
                        {
                            //jdem v parsingu operatoru
                            if (parsingOperator)
                            {
                                if (!Functions.isWhiteSpace(currentChar))
                                {
                                    //znak za medzerou
                                    op += currentChar;
                                    // The operator stays open only while the next character is
                                    // '=', so "==", "!=", ">=" and "<=" stay together. "x<=5"
                                    // gives op "<=" and arg2 "5".
                                    if (i + 1 >= value.Length || value[i + 1] != '=')
                                    {
                                        parsingArg2 = true;
                                        parsingOperator = false;
                                    }
                                }
                                else
                                {
                                    // Whitespace after a non-whitespace operator character ends a
                                    // word operator. In "a like b" the letters of "like" are
                                    // collected into op, and the space after 'e' moves on to arg2,
                                    // giving "a", "like", "b". Extra whitespace straight after
                                    // arg1 is skipped, because prevChar is then whitespace too.
                                    if (!Functions.isWhiteSpace(prevChar))
                                    {
                                        //prvy znak za operatorom 
                                        parsingArg2 = true;
                                        parsingOperator = false;
                                    }
                                }
                            }
                            else
                            {
                                // In the arg2 phase, whitespace and operator characters outside
                                // quotes and brackets are not added to arg2.
                                if (useQuotesInArg2 && (currentChar == '\'' || currentChar == '\"'))
                                {
                                    quot = currentChar;
                                    isQuoted = true;
                                }

                            }
                        }
                    }
                    else
                    {
                        // Any other character, or an operator or whitespace character inside
                        // brackets, is operand text for the current phase.
                        if (parsingArg1 || parsingArg2)
                        {
                            //parsovanie prvej casti
                            if (parsingArg1)
                            {
                                arg1 += currentChar;

                                // The quote is appended first and then opens quoted mode, so
                                // spaces and operator characters inside the quotes stay in arg1.
                                if (useQuotesInArg1 && (currentChar == '\'' || currentChar == '\"'))
                                {
                                    isQuoted = true;
                                    quot = currentChar;
                                }

                                if (useBracketingInArg1)
                                {
                                    //rozpoznavanie zatvoriek v prvej casti.
                                    if (currentChar == square1) brackets1++;
                                    if (currentChar == bracketed1) brackets2++;
                                    if (currentChar == square2 && brackets1 > 0) brackets1--;
                                    if (currentChar == bracketed2 && brackets2 > 0) brackets2--;
                                }
                            }
                            else
                            //parsovanie 2. casti.
                            {
                                arg2 += currentChar;

                                if (useQuotesInArg2 && (currentChar == '\'' || currentChar == '\"'))
                                {
                                    isQuoted = true;
                                    quot = currentChar;
                                }

                                if (useBracketingInArg2)
                                {
                                    //rozpoznavanie zatvoriek v 2. casti.
                                    if (currentChar == square1) brackets1++;
                                    if (currentChar == bracketed1) brackets2++;
                                    if (currentChar == square2 && brackets1 > 0) brackets1--;
                                    if (currentChar == bracketed2 && brackets2 > 0) brackets2--;
                                }
                            }
                        }
                        else
                        {
                            // Before arg2 begins, arg2 is started by a character that
                            // Functions.CharIsNumber accepts, by a quote, or by any character
                            // after an op ending in '!', '=', '<' or '>'. Other characters extend
                            // op, which is how word operators are built.
                            if (parsingOperator)
                            {

                                //cislo alebo uvodzovka zacina druhu cast
                                if (Functions.CharIsNumber(currentChar) || currentChar == '\'' || currentChar == '"' || (op.Length > 0 && "!=<>".IndexOf(op[op.Length - 1]) >= 0))
                                {
                                    parsingOperator = false;
                                    // arg2 is reset to this first character rather than appended
                                    // to.
                                    arg2 = string.Empty + currentChar;
                                    parsingArg2 = true;

                                    // A quote that opens arg2 starts quoted mode whether or not
                                    // useQuotesInArg2 is set.
                                    if (currentChar == '\'' || currentChar == '"')
                                    {
                                        hasArg2Whitespaces = true;
                                        quot = currentChar;
                                        isQuoted = true;
                                    }
                                }
                                else
                                {
                                    //parsovanie operatora
                                    op += currentChar;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Only the quote character that opened the string ends it, so a ' inside "..."
                    // stays as text.
                    if (currentChar == quot)
                    {
                        if (parsingArg1)
                            arg1 += currentChar;
                        else
                            arg2 += currentChar;

                        isQuoted = false;
                        quot = '\0';
                    }
                    else
                    {
                        if (parsingArg1)
                            arg1 += currentChar;
                        else
                            arg2 += currentChar;
                    }
                }
                // Updated for every character, quoted or not.
                prevChar = currentChar;
            }

        }



    }
}
