/*
 * Declares formatting enums, several of which give a second name to an existing member, and a
 * settings-section contract for reading, setting, preparing and saving values keyed by subsection
 * and key.
 */
using System.Security.Principal;

namespace Quaretix.InShop.Misc.General
{
    /// <summary>
    /// Aliases share their target's value, so Angle == Chevrons and parsing "Angle" yields the same
    /// member.
    /// </summary>
    public enum BracketsType { NoBrackets, Parenthesis, Brackets, Braces, Chevrons, Angle = Chevrons, RoundClosingBrackets = Parenthesis, SquareAndAngle = Brackets }
    public enum ConversionAction { KeepUnchanged, Remove, Replace, LeaveUntouched = KeepUnchanged, ReplaceByText = Replace }
    public enum CharactersCase { Lowercase, Uppercase, None, LowerCase = Lowercase, Unknown = None }

    public interface ISettingSection
    {
        object FindValue(string subsection, string key);
        void SetNewValue(string subsection, string key, object value);
        void PrepareForUpdate();
        void Save();
    }
}
