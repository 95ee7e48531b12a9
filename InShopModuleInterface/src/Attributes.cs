using System;

using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{

	/// <summary>
	/// Attribute for parameters denoting that they should not be parsed
    /// and saved into viewstate.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NotParseableAttribute : Attribute
	{
		/// <summary>
		/// A public field, so it can be set by name in attribute usage; the parameterless
		/// constructor leaves it false.
		/// </summary>
		public bool ParsingNotEnabled;

		public NotParseableAttribute(bool parsingNotEnabled)
		{
			ParsingNotEnabled = parsingNotEnabled;
		}

        /// <summary>
        /// With this constructor ParsingNotEnabled stays false, so [NotParseable] alone does not
        /// turn parsing off.
        /// </summary>
        public NotParseableAttribute()
        {
        }
    }
	/// <summary>
	/// Attribute for parameters defining how they should be parsed
	/// In case this attribute is not specified, no parsing is being made
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ParsingTypeAttribute : Attribute
	{
		/// <summary>
		/// TEXT is the default both here and in the parameterless constructor.
		/// </summary>
		public ParseType ParseType = ParseType.TEXT;

		public ParsingTypeAttribute(ParseType parsetype)
		{
			ParseType = parsetype;
		}

        public ParsingTypeAttribute()
            : this(ParseType.TEXT)
        {
        }

    }

    /// <summary>
    /// Attribute for module classes defining the priority of the module
    /// </summary>
	[AttributeUsage(AttributeTargets.Class)]
    public class ModulePriorityAttribute : Attribute
    {
        /// <summary>
        /// The setter is private, so the priority is fixed once the attribute is applied.
        /// </summary>
        public int Priority { get; private set; }

        public ModulePriorityAttribute(int priority)
        {
            Priority = priority;
        }

    }

    /// <summary>
    /// Attribut pro metody, ktere reaguji na udalosti. Atribut definuje prioritu zpracovani udalosti 
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class EventPriorityAttribute : Attribute
    {
        /// <summary>
        /// Attribute for methods that handle events; it sets the priority of event handling.
        /// </summary>
        public int Priority { get; private set; }

        public EventPriorityAttribute(int priority)
        {
            Priority = priority;
        }

    }

	/// <summary>
	/// Attribute for parameters denoting whether they should be saved to viewstate.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class SaveViewState : Attribute
	{
		/// <summary>
		/// A public field; the parameterless constructor leaves it false, so [SaveViewState] alone
		/// means do not save.
		/// </summary>
		public bool Save;

		public SaveViewState(bool save)
		{
			Save = save;
		}

        public SaveViewState()
        {
        }
    }
}
