using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary> Structure for atomic operations with items of URL path.</summary>
    public class URLData
    {
        public ReferenceType? RefersTo;
        public int? ID;
        public int? LanguageID;
        public string Protocol;
        public string Host;
        public int? Port;
        public bool? RelativeAddress;
        public int? DepartmentID;
        public int? SubdivisionID;
        protected QueryStringHashtable _QueryStringParams;
        public QueryStringHashtable QueryStringParams
        {
            get
            {
                // Created on first read, so this property never returns null unless null is
                // assigned to it.
                if (_QueryStringParams is null)
                    _QueryStringParams = new QueryStringHashtable(string.Empty);
                return _QueryStringParams;
            }
            set
            {
                _QueryStringParams = value;
            }
        }
        /// <summary> This property returns QueryStringParams as case insensitive dictionary</summary>
        public Dictionary<string, string> QueryStringParamsAsDictionary
        {
            get
            {
                // A new copy is built on each read, so changes to it do not reach
                // QueryStringParams. Values that are not strings become null.
                var result = new Dictionary<string, string>(System.StringComparer.InvariantCultureIgnoreCase);
                if (QueryStringParams != null)
                {
                    foreach (object Key in QueryStringParams.Keys)
                        result.Add((string)Key, QueryStringParams[Key] as string);
                }

                return result;
            }
        }
    }

    /// <summary> Data type used for realization of internal queries without parsing redundant query string.</summary>
    public class URLData_Ex : URLData
    {
        public string LanguageAbbrev;

        public string LevelFriendlyPath;

        public string ProductFriendlyName;

        public string ProductFriendlyText;
        public int ProductParentLevelID;

        public BusinessLayer.Level ProductParentLevel;

        public string ProductCatalogueNumber;
        public int? ProductIdByCatNumber;

        /// <summary>
        /// Contains either Product or Level instance. This member is not populated on page load.
        /// </summary>
        private BusinessLayer.ISObjectBase _Object;
        public BusinessLayer.ISObjectBase Object
        {
            get
            {
                return _Object;
            }
            // Assigning a Product or a Level also sets ID from it; any other object leaves ID
            // unchanged.
            set
            {
                _Object = value;
                // ID actualization
                if (_Object is BusinessLayer.Product)
                    ID = ((BusinessLayer.Product)_Object).IDProduct;
                if (_Object is BusinessLayer.Level)
                    ID = ((BusinessLayer.Level)_Object).IDLevel;
            }
        }

        public readonly UrlErrors UrlErrors = new UrlErrors();

        /// <summary>
        /// This property is used to decide where the redirect (302/301) should point to.
        /// Also the ErrorMsg field is constructed for more precise redirecting.
        /// </summary>
        /// <remarks>Setting to null is process which determines whole (initial) set of URL elements of resolved product/group.</remarks>
        public bool? IsCanonical = null;

        /// <summary>
        /// Contains URL construction rule used for URL generating. This member is not populated on page load.
        /// </summary>
        public URLData_ActionOrScriptRule UrlRule = null;
    }

    /// <summary> Data type used for output of internal URL parsing.</summary>
    public class UrlErrors
    {
        public bool MalformedUrl;
        public bool UnpreferredName;
        public bool UnpreferredInLevel;
        public bool OnlyPartialPathFound;
        public bool OnlyPartialPathProductFound;
        public bool BadLetterCase;
        public bool IsContinuityURL;
        public string RemainingPath;
    }
}
