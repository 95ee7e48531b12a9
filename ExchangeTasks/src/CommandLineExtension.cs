/*
 * String helpers: one splits text at each character a predicate accepts, the other strips a single
 * pair of matching quotes.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
  internal static class CommandLineExtension
  {
    /// <summary>
    /// "a b" split on space gives "a" and "b". A trailing separator yields a final empty piece.
    /// </summary>
    public static IEnumerable<string> Split(this string str, Func<char, bool> controller)
    {
      int nextPiece = 0;

      for (int c = 0; c < str.Length; c++)
      {
        if (controller(str[c]))
        {
          yield return str.Substring(nextPiece, c - nextPiece);
          nextPiece = c + 1;
        }
      }

      yield return str.Substring(nextPiece);
    }

    public static string TrimMatchingQuotes(this string input, char quote)
    {
      if(input.Length >= 2 && input[0] == quote && input[input.Length - 1] == quote)
        return input.Substring(1, input.Length - 2);

      return input;
    }
  }
}
