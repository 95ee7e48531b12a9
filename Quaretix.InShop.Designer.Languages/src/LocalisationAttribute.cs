/*
 * Marks a class or property, at most once per target, with three optional strings: a text ID, a
 * table name and a control name. Constructors set the ID and optionally the table, while the
 * control name can only be set through its property.
 */
using System;

namespace Quaretix.InShop.Designer.Languages
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false)]
    public class LocalisationAttribute : Attribute
    {
        private string _textID;
        private string _tableName;
        private string _controlName;

        /// <summary>
        /// Leaves all three values null, so an attribute usage can fill them with named arguments
        /// instead.
        /// </summary>
        public LocalisationAttribute()
        {
        }

        public LocalisationAttribute(string textID)
        {
            TextID = textID;
        }

        public LocalisationAttribute(string tableName, string textID)
        {
            _tableName = tableName;
            TextID = textID;
        }

        public string TextID
        {
            get
            {
                return _textID;
            }
            set
            {
                _textID = value;
            }
        }

        public string TableName
        {
            get
            {
                return _tableName;
            }
            set
            {
                _tableName = value;
            }
        }

        /// <summary>
        /// No constructor takes this value, so it stays null unless a named argument sets it.
        /// </summary>
        public string ControlName
        {
            get
            {
                return _controlName;
            }
            set
            {
                _controlName = value;
            }
        }
    }
}
