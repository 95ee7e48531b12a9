using System;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Provides parsing and assembling of the document string included in the file part of
    /// the URL directly into a name and extension part.
    /// </summary>
    public class FileName
    {
        // Attributes
        protected string _FileName;

        protected string _Name;

        protected string _Extension;

        protected bool IsValidAssembledItems;

        protected bool IsValidParsedItems;

        #region Private utilities

        /// <summary>
        /// Splits at the last dot. For "a.b.html" Name is "a.b" and Extension is "html"; for "x."
        /// Extension is empty; with no dot the whole string is the name. Null or empty input gives
        /// empty parts.
        /// </summary>
        public static void ParseFileName(string FileName, out string Name, out string Extension)
        {
            Name = "";
            Extension = "";
            if (string.IsNullOrEmpty(FileName))
                return;

            int i = FileName.LastIndexOf('.');

            // dot character is in file name
            if (!(i < 0))
            {
                if (!(i < 0))
                    Name = FileName.Substring(0, i);

                // dot character in file name, is not last char.
                if (i < FileName.Length - 1)
                    Extension = FileName.Substring(i + 1, FileName.Length - (i + 1));
            }
            else
            {
                // no dot char in filename
                Name = FileName;
            }
        }

        /// <summary>
        /// No dot is written when the extension is empty, so assembling "x" and "" gives "x", not
        /// "x.".
        /// </summary>
        public static string AssembleFileName(string Name, string Extension)
        {
            if (string.IsNullOrEmpty(Extension))
                return Quaretix.InShop.Misc.General.StringUtils.IsNull(Name, "");
            else
                return Quaretix.InShop.Misc.General.StringUtils.IsNull(Name, "") + "." + Quaretix.InShop.Misc.General.StringUtils.IsNull(Extension, "");
        }
        #endregion

        public FileName()
        {
            _FileName = "";
            _Name = "";
            _Extension = "";

            IsValidParsedItems = true;
            IsValidAssembledItems = true;
        }

        /// <summary>
        /// Only the whole name is known, so Name and Extension are parsed on their first read.
        /// </summary>
        public FileName(string FileName)
        {
            _FileName = Quaretix.InShop.Misc.General.StringUtils.IsNull(FileName, "");
            IsValidParsedItems = false;
            IsValidAssembledItems = true;
        }

        /// <summary>
        /// Only the parts are known, so the whole name is assembled on its first read.
        /// </summary>
        public FileName(string Name, string Extension)
        {
            _Name = Quaretix.InShop.Misc.General.StringUtils.IsNull(Name, "");
            _Extension = Quaretix.InShop.Misc.General.StringUtils.IsNull(Extension, "");
            IsValidParsedItems = true;
            IsValidAssembledItems = false;
        }

        /// <summary>
        /// Returns full file name (mane with extension). When any of Name or Extension are Invalid, the WholeFileName
        /// property is reassmbled from the rest of them.
        /// </summary>
        public virtual string WholeFileName
        {
            get
            {
                if (!IsValidAssembledItems)
                {
                    _FileName = AssembleFileName(_Name, _Extension);
                    IsValidAssembledItems = true;
                }

                return _FileName;
            }
            // Setting the whole name makes Name and Extension stale; they are parsed again on the
            // next read.
            set
            {
                if (_FileName != value)
                {
                    _FileName = value;
                }

                IsValidAssembledItems = true;
                IsValidParsedItems = false;
            }
        }

        /// <summary>
        /// Returns name component of the file name. When WholeFileName is invalid, it's parsed befor returning result.
        /// </summary>
        public virtual string Name
        {
            get
            {
                if (!IsValidParsedItems)
                {
                    ParseFileName(_FileName, out _Name, out _Extension);
                    IsValidParsedItems = true;
                }

                return _Name;
            }
            set
            {
                // The stored parts are parsed first so that the other part is current before this
                // one is overwritten and the whole name marked stale.
                if (!IsValidParsedItems)
                {
                    ParseFileName(_FileName, out _Name, out _Extension);
                    IsValidParsedItems = true;
                }
                if (_Name != value)
                {
                    _Name = value;
                }

                IsValidAssembledItems = false;
            }
        }

        /// <summary>
        /// Returns name extension of the file name. When WholeFileName is invalid, it's parsed befor returning result.
        /// </summary>
        public virtual string Extension
        {
            get
            {
                if (!IsValidParsedItems)
                {
                    ParseFileName(_FileName, out _Name, out _Extension);
                    IsValidParsedItems = true;
                }

                return _Extension;
            }
            set
            {
                if (!IsValidParsedItems)
                {
                    ParseFileName(_FileName, out _Name, out _Extension);
                    IsValidParsedItems = true;
                }
                if (_Extension != value)
                {
                    _Extension = value;
                }

                IsValidAssembledItems = false;
            }
        }
    }
}
