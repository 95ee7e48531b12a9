using System;
namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Exception thrown when action is prohibited
	/// </summary>
    [Serializable]
    public class EInShopModuleActionIsDisabled : Exception
    {
		/// <summary>
		/// Set only by the constructor and read only by ToString; Message stays the default
		/// Exception text, so callers that log Message lose the action name.
		/// </summary>
		private string actionName; /// action name

		public EInShopModuleActionIsDisabled(string actionName)
		{
			this.actionName = actionName;
		}
        /// <summary>
        /// Implements ToString method for object representation as string
        /// </summary>
        public override string ToString()
        {
            // The stack trace is appended as text, so it is empty when this is built without being
            // thrown, and Message does not include it.
            return String.Format("'{0}' action is disabled!\r\n\r\n"
                 + base.StackTrace, actionName);
        }

	}

	/// <summary>
	/// Exception thrown when required parameter is missing in tag
	/// </summary>
    [Serializable]
    public class EInShopModuleTagMissingRequiredParameter : Exception
    {
		/// <summary>
		/// Set only by the constructor; the name appears in ToString but not in Message.
		/// </summary>
		private string paramName; /// name of the missing parameter

		public EInShopModuleTagMissingRequiredParameter(string parameterName)
		{
			paramName = parameterName;
		}
        /// <summary>
        /// Implements ToString method for object representation as string
        /// </summary>
		public override string ToString()
        {
            return String.Format("Missing required parameter '{0}'!\r\n\r\n"
				 + base.StackTrace, paramName);
        }
	
	}

	/// <summary>
	/// Exception thrown when required parameter is missing in action
	/// </summary>
    [Serializable]
    public class EInShopModuleActionMissingRequiredParameter : Exception
    {
		/// <summary>
		/// Both fields are read only by ToString, which picks its format by whether actionName is
		/// set.
		/// </summary>
		private string paramName; /// name of the missing parameter
		private string actionName;	/// name of the action

		public EInShopModuleActionMissingRequiredParameter(string parameterName)
		{
			paramName = parameterName;
		}

		/// <summary>
		/// The action name is stored as given; a null or empty value gives the same text as the
		/// one-argument constructor.
		/// </summary>
		public EInShopModuleActionMissingRequiredParameter(string action, string parameterName)
		{
			paramName = parameterName;
			actionName = action;			
		}
        /// <summary>
        /// Implements ToString method for object representation as string
        /// </summary>
        public override string ToString()
        {
			// An empty action name counts as missing, so the shorter format is used for it too.
			if (!String.IsNullOrEmpty(actionName))
				return String.Format("Action '{1}': Missing required parameter '{0}'!\r\n\r\n"
					 + base.StackTrace, paramName, actionName);
			else
                return String.Format("Missing required parameter '{0}'!\r\n\r\n"
                     + base.StackTrace, paramName);
		}
	
	}

	/// <summary>
	/// Exception thrown when there is a parameter datatype mismatch in action
	/// </summary>
    [Serializable]
    public class EInShopModuleActionParameterDataTypeMismatch : Exception
    {
		/// <summary>
		/// The four names fill the message in the order parameter, wrong type, expected type,
		/// action, which is not the constructor order.
		/// </summary>
		private string actionName;	///name of the action
		private string paramName;	///name of the parameter
		private string paramType;	///parameter type
		private string paramWrongType;	///wrong parameter type

		public EInShopModuleActionParameterDataTypeMismatch(string actionName, string parameterName, 
			string parameterType, string parameterWrongType)
		{
			this.actionName = actionName;
			paramName = parameterName;
			paramType = parameterType;
			paramWrongType = parameterWrongType;
		}
        /// <summary>
        /// Implements ToString method for object representation as string
        /// </summary>
        public override string ToString()
        {
            // Argument order: {1} is the wrong type and {2} the expected one, so a call like
            // ("Add", "qty", "Int32", "String") reads "convert ... 'String' to 'Int32'".
            return String.Format(
                "Parameter data type mismatch! Cannot implicitly convert parameter '{0}' data type '{1}' to '{2}' in action '{3}'.\r\n\r\n"
                     + base.StackTrace, paramName, paramWrongType, paramType, actionName);
		}
	
	}

	/// <summary>
	/// Exception thrown when there is a parameter datatype mismatch in tag
	/// </summary>
    [Serializable]
    public class EInShopModuleTagParameterDataTypeMismatch : Exception
    {
		/// <summary>
		/// Same layout as the action variant, with the tag name in place of the action name.
		/// </summary>
		private string tagName;	///name of the tag
		private string paramName;	///name of the parameter
		private string paramType;	///parameter type
		private string paramWrongType;	///wrong parameter type

		public EInShopModuleTagParameterDataTypeMismatch(string tagName, string parameterName, 
			string parameterType, string parameterWrongType)
		{
			this.tagName = tagName;
			paramName = parameterName;
			paramType = parameterType;
			paramWrongType = parameterWrongType;
		}
        /// <summary>
        /// Implements ToString method for object representation as string
        /// </summary>
        public override string ToString()
        {
            // As in the action variant, the wrong type is printed before the expected type.
            return String.Format(
                "Parameter data type mismatch! Cannot implicitly convert parameter '{0}' data type '{1}' to '{2}' in tag '{3}'.\r\n\r\n"
                     + base.StackTrace, paramName, paramWrongType, paramType, tagName);
        }
	
	}

	/// <summary>
	/// Exception thrown when there is an error in the module initialization
	/// </summary>
	[Serializable]
    public class EInShopModuleInitializationError : Exception
    {
        /// <summary>
        /// Implements ToString method for object representation as string
        /// </summary>
        public override string ToString()
        {
            // No detail is carried; the text is fixed and only the stack trace varies.
            return "Error occured in initialization module!\r\n\r\n"
                 + base.StackTrace;
        }

		/// <summary>
		/// Constructor
		/// </summary>
		public EInShopModuleInitializationError()
        {
		}
	
	}
    /// <summary>
    /// Raised when a collection cursor is moved past its last item; it carries no data.
    /// </summary>
    [Serializable]

    public class EInShopCollectionEof : Exception
    {
        /// <summary>
        /// The text is fixed and only the appended stack trace varies.
        /// </summary>
        public override string ToString()
        {
            return "Collection cursor is on the end!\r\n\r\n"
                 + base.StackTrace;
        }

        public EInShopCollectionEof()
        {
        }
    }
    /// <summary>
    /// Raised when a collection cursor is moved before its first item; it carries no data.
    /// </summary>
    [Serializable]

    public class EInShopCollectionBof : Exception
    {
        public override string ToString()
        {
            return "Collection cursor is on the first item!\r\n\r\n"
                 + base.StackTrace;
        }

        public EInShopCollectionBof()
        {
        }
    }
    /// <summary>
    /// Raised for a collection that exists but has no items; EInShopNullCollection covers a null
    /// collection.
    /// </summary>
    [Serializable]

    public class EInShopEmptyCollection : Exception
    {
        public override string ToString()
        {
            return "Collection is empty!\r\n\r\n"
                 + base.StackTrace;
        }

        public EInShopEmptyCollection()
        {
        }
    }
    /// <summary>
    /// Unlike the other exceptions, this one puts the stack trace on the same line after a colon
    /// instead of after a blank line.
    /// </summary>
    [Serializable]

    public class EInShopNullCollection : Exception
    {
        public override string ToString()
        {
            return "Collection is null: " + base.StackTrace;
        }

        public EInShopNullCollection()
        {
        }
    }
    /// <summary>
    /// This attribute applies to EInShopModuleInitError below; the XML comment between them does
    /// not separate it.
    /// </summary>
    [Serializable]

	/// <summary>
	/// Exception thrown when module couldn't be initialized
	/// </summary>
	public class EInShopModuleInitError : Exception
	{
		private string moduleFileName; /// file-name of module
		/// <summary>
		/// Exposed so callers can tell which module file failed to load.
		/// </summary>
		public string ModuleFileName { get { return moduleFileName; } }

		public EInShopModuleInitError(string moduleFileName)
		{
			this.moduleFileName = moduleFileName;
		}
        /// <summary>
        /// Implements ToString method for object representation as string
        /// </summary>
        public override string ToString()
        {
            return String.Format("Unable to initiliza external module '{0}'!\r\n\r\n"
                 + base.StackTrace, moduleFileName);
        }
	}
    /// <summary>
    /// This attribute applies to EInShopAdvancedTagWrongParamTypeException below.
    /// </summary>
    [Serializable]

	public class EInShopAdvancedTagWrongParamTypeException : Exception
	{
        /// <summary>
        /// Implements ToString method for object representation as string
        /// </summary>
        public override string ToString()
        {
            // This list is only message text; it is not checked against anything in this file.
            return "Unsupported parameter type!\r\n\r\n" +
                    "Only this types are allowed:" + "\r\n" +
                    "System.String" + "\r\n"+
                    "System.Int16" + "\r\n" + 
                    "System.Int32" + "\r\n" + 
                    "System.Int64" + "\r\n" +
                    "System.Boolean" + "\r\n" +
                    "System.Single" + "\r\n" +
                    "System.Double" + "\r\n" +
                    "System.DateTime" + "\r\n\r\n"
                 + base.StackTrace;
        }

		/// <summary>
		/// Constructor
		/// </summary>
		public EInShopAdvancedTagWrongParamTypeException()
        {
		}
	}
}
