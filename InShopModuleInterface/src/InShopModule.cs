/*
 * Defines the exceptions that modules throw for bad parameter types, missing collections, tags or
 * actions, an out-of-range cursor, a wrong tag type and a disabled tag. Each overrides ToString to
 * return a fixed English message followed by the stack trace. Where a constructor takes a
 * collection, tag or action name, that name is formatted into the text. No constructor passes a
 * message to the base class, so base.Message stays the framework's default text.
 */
using System;


namespace Quaretix.InShop.Modules
{
    #region EXCEPTIONS

    /// <summary>
	/// V pripade, ze je do modulu dodany jiny parametr, nez jsou podporovane typy.
	/// </summary>
	public class EInShopModuleWrongParamTypeException:System.Exception
	{
		/// <summary>
		/// The text lists the allowed parameter types. This exception carries no other data.
		/// </summary>
		public override string ToString()
		{
			return("Unsupported parameter type!\r\n\r\nOnly this types are allowed:\r\nSystem.String\r\nSystem.Int16\r\nSystem.Int32\r\nSystem.Int64" +
				"\r\nSystem.Boolean\r\nSystem.Single\r\nSystem.Double\r\nSystem.DateTime\r\n\r\n" + StackTrace);
		}
	}


	/// <summary>
	/// V pripade, ze kolekce neexistuje.
	/// </summary>
	public class EInShopModuleCollectionIsNotExists:System.Exception
	{
		private string collectionName;

		public EInShopModuleCollectionIsNotExists(string collectionName)
		{
			this.collectionName = collectionName;
		}

		public override string ToString()
		{
			return(string.Format("Collection '{0}' isn't exists!\r\n\r\n" + StackTrace, collectionName));
		}
	}


	public class EInShopModuleCollectionInvalidCursor:System.Exception
	{
		public override string ToString()
		{
			// The range in the text is only a message; nothing in this class checks a cursor.
			return("Cursor is out of range! Cursor must be in (0 - collection.count-1) \r\n\r\n" + StackTrace);
		}
	}

	public class EInShopModuleIncorrectTagType:System.Exception
	{
		public override string ToString()
		{
			return("Incorrect tag type!\r\n\r\n" + StackTrace);
		}
	}

	public class EInShopModuleTagIsNotExists:System.Exception
	{
		private string tagName;
        private string templateName;

		public EInShopModuleTagIsNotExists(string tagName)
		{
			this.tagName = tagName;
		}

        /// <summary>
        /// Only this constructor sets templateName, which Message reads.
        /// </summary>
        public EInShopModuleTagIsNotExists(string tagName, string templateName)
        {
            this.tagName = tagName;
            this.templateName = templateName;
        }

        public override string Message
        {
            get
            {
                // With the one-argument constructor, templateName is null and the template part is
                // left out. For example, tag "price" with template "detail" gives "<default
                // message>. Tag 'price' isn't exists in database!. Template: detail".
                if (string.IsNullOrEmpty(this.templateName))
                    return(string.Format("{0}. Tag '{1}' isn't exists in database!", base.Message, tagName));
                else
                    return (string.Format("{0}. Tag '{1}' isn't exists in database!. Template: {2}", base.Message, tagName, templateName));
            }
        }

		/// <summary>
		/// Unlike Message, this text never includes the template name.
		/// </summary>
		public override string ToString()
		{
			return(string.Format("Tag '{0}' isn't exists in database!\r\n\r\n" + StackTrace,tagName));
		}
	}

	public class EInShopModuleActionIsNotExists:System.Exception
	{
		private string actionName;
		public EInShopModuleActionIsNotExists(string actionName)
		{
			this.actionName = actionName;
		}

		/// <summary>
		/// Lets a catcher read the missing action's name without parsing the message.
		/// </summary>
		public string ActionName
		{
			get { return actionName; } 
		}

		public override string ToString()
		{
			return(string.Format("Action '{0}' isn't exists in database!\r\n\r\n" + StackTrace,actionName));
		}
	}

	public class EInShopModuleTagIsDisabled:System.Exception
	{
		private string tagName;
		public EInShopModuleTagIsDisabled(string tagName)
		{
			this.tagName = tagName;
		}

		public override string ToString()
		{
			return(string.Format("'{0}' tag is disabled!\r\n\r\n" + StackTrace,tagName));
		}
	}

	#endregion //EXCEPTIONS
}
