/*
 * Turns text lines of the form id, separator, category path into categories. It takes the category
 * name from the last path segment and finds children through an attached tree. CreateFromString
 * splits each line at the first separator, trims both parts and marks whether the id parses as an
 * int. The parent path and the name are cut at the same position, the last '>' or '|', or the last
 * '/' when neither appears.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Utils.ExternalServicesTools
{
    public class ExternalCategory
    {
        /// <summary>
        /// Used only by CreateFromString, which fills the privately set properties directly.
        /// </summary>
        private ExternalCategory() { }
        public ExternalCategory(string id, string name, string path)
        {
            ID = id;
            Name = name;
            Path = path;
        }

        public ExternalCategoryTree Tree { get; set; }        

        /// <summary>
        /// Set only by CreateFromString, so categories built with the public constructor keep
        /// false.
        /// </summary>
        public bool IDIsNumber { get; private set; }
        
        public string ID { get; private set; }
        public string ParentID { get; set; }
        

        public string Path { get; set; }


        public string Name { get; private set; }

        public static ExternalCategory CreateFromString(string line, char idSep)
        {
            if (!String.IsNullOrEmpty(line))
            {
                int idSepPos = line.IndexOf(idSep);
                // The separator must exist and not be at index 0, so "=Shoes" and lines without a
                // separator both throw.
                if (idSepPos > 0)
                {
                    ExternalCategory newCategory = new ExternalCategory();

                    string strId = line.Substring(0, idSepPos);
                    string path = line.Substring(idSepPos + 1);

                    strId = strId.Trim();
                    path = path.Trim();

                    if (string.IsNullOrEmpty(strId))
                        throw new Exception("id of category missing");

                    int numId;
                    if (int.TryParse(strId, out numId))
                    {
                        newCategory.ID = strId;

                        // Only numeric ids require a path; a non-numeric id with an empty path
                        // yields an empty Name.
                        if (string.IsNullOrEmpty(path))
                            throw new Exception("category path missing");

                        newCategory.Path = path;
                        newCategory.IDIsNumber = true;
                    }
                    else
                    {
                        newCategory.ID = strId;
                        newCategory.Path = path;
                        newCategory.IDIsNumber = false;
                    }

                    newCategory.Name = getLastCategoryName(newCategory.Path);
                    return newCategory;                    
                }
                else
                    throw new Exception("id of category missing");
            }
            else
                throw new Exception("id and category path missing");
        }

        public static string getLastCategoryName(string path)
        {
            // '/' counts only when no '>' or '|' is present: "Home > Garden / Tools" gives "Garden
            // / Tools".
            int lastPathPos = path.LastIndexOfAny(new char[] { '>', '|' });

            if (lastPathPos < 0)
                lastPathPos = path.LastIndexOf('/');

            if (lastPathPos >= 0)
            {
                string name = path.Substring(lastPathPos + 1).Trim();
                return name;
            }
            else
                return path;
        }

        public string getParentCategoryPath()
        {
            // "A > B > C" gives "A > B"; a path without a separator gives an empty string.
            int lastPathPos = Path.LastIndexOfAny(new char[] { '>', '|' });

            if (lastPathPos < 0)
                lastPathPos = Path.LastIndexOf('/');

            if (lastPathPos >= 0)
            {
                string name = Path.Substring(0, lastPathPos).Trim();
                return name;
            }
            else
                return String.Empty;
        }

        public List<ExternalCategory> Children
        {
            get
            {
                // Each read asks the tree again; Tree must be assigned first.
                if(Tree != null)
                {
                    return Tree.getChildItems(this);
                }
                else
                    throw new ArgumentNullException("Category is not associated with tree");
            }
        }

        private bool _isAssignable = true;
        public bool IsAssignable
        {
            get => _isAssignable;
            set => _isAssignable = value;
        }
    }
}
