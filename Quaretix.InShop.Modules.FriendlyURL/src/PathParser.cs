using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Provides decomposition of URL path into its segments. Path must not contain document name
    /// it works this way: path\\itempath\\=\\"foo/bar/" for path="foo/bar". Instead,
    /// /foo/bar/baz.html for path="foo/bar/baz.html", Document#WholeFileName= "baz.html" and
    /// Document#Name = "baz". Valid escaped or unescaped chars are: [0-9A-Za-z$-_.!*'(),;/?:@=+&amp;]
    /// and also comma [,] if not used as delimiters in query string parameters lists.
    /// </summary>
    public class PathParser : ILazyMaster<string>
    {
        // Attributes
        protected List<string> _Segments;

        /// <summary>
        /// Cached document part, created on first read of Document and handed this parser as its
        /// master, so its edits come back through SlaveChangedNotification.
        /// </summary>
        protected FileName_Lazy _Document;

        protected ILazySlave _DocumentLazySlave;

        protected string _Path;

        /// <summary>
        /// Declared but never read or written by the code here.
        /// </summary>
        protected int _Enumerator_Counter;

        /// <summary>
        /// Holds information about count of segments in Path property. PathInfo segments are just for
        /// comfort in this class and in implementation of IForwardBackwardEnumerator&lt;string&gt; interface,
        /// since PathParser neither allows for manipulate with segments at all, nor allows for PathInfo.
        /// </summary>
        protected int _PathInfoSegmentsCount;

        /// <summary>
        /// Holds information about whether the Path ends with "/" character. Enumeration
        /// results differs depending on value of the flag.
        /// </summary>
        protected bool? PathEndsWithSlash = false;

        /// <summary>
        /// False while the last non path-info segment is stale and the real name lives in
        /// _Document.WholeFileName; it is copied back before that segment is used.
        /// </summary>
        protected bool IsValidDocumentSegment;

        /// <summary>
        /// False while _Segments holds edits not yet joined into _Path; AssemblePath rebuilds it on
        /// the next read.
        /// </summary>
        protected bool IsValidPath;

        public PathParser()
            : this("")
        {
        }

        public PathParser(string Path)
            : this(Path, 0)
        {
        }

        /// <summary>
        /// A null or empty path becomes "/", and a leading slash is added when missing, so _Path
        /// always starts with "/". For example "foo/bar" is stored as "/foo/bar".
        /// </summary>
        public PathParser(string Path, int PathInfoSegmentsCount)
        {
            if (string.IsNullOrEmpty(Path))
                _Path = "/";
            else
            {
                if (Path.StartsWith("/"))
                    _Path = Path;
                else
                    _Path = "/" + Path;
            }

            // Trailing segments after the document segment; the document sits at index Count -
            // PathInfoSegmentsCount - 1.
            this._PathInfoSegmentsCount = PathInfoSegmentsCount;
            this.IsValidDocumentSegment = true;
            this.IsValidPath = true;
        }

        /// <summary>
        /// Returns FileName instance with file name of the file which has been targeted with the URL.
        /// </summary>
        public virtual FileName Document
        {
            get
            {
                // The document is built once and then kept; later changes reach it through
                // Invalidate rather than by replacing the instance.
                if ((_Document == null))
                {
                    if ((_Segments == null))
                        ParsePath();

                    string FileName;
                    // With no segment left before the path-info segments there is no document, so
                    // an empty name is used. For "/a/b.html" with zero path-info segments the
                    // segments are "a" and "b.html", so the name is "b.html".
                    if (_Segments.Count - _PathInfoSegmentsCount > 0)
                        FileName = _Segments[_Segments.Count - _PathInfoSegmentsCount - 1];
                    else
                        FileName = "";
                    _Document = new FileName_Lazy(FileName, this);
                    _DocumentLazySlave = _Document;
                }

                return _Document;
            }
        }

        /// <summary>
        /// Returns or sets whole path without the document name.
        /// </summary>
        public virtual string Path
        {
            get
            {
                if ((!IsValidPath))
                    AssemblePath();

                return _Path;
            }
            set
            {
                // Dropping the segments forces a new parse on the next segment access, and the
                // document is invalidated so it reads its name again.
                _Segments = null;
                if (_DocumentLazySlave != null)
                    _DocumentLazySlave.Invalidate();

                // Path property does not allow for setting Null value (as emphasised before), so empty path
                // is set for Null passed as value.
                if (value is null)
                    _Path = "/";
                else
                {
                    // Path always contains / prefix (leading slash).
                    if (value.StartsWith("/"))
                        _Path = value;
                    else
                        _Path = "/" + value;
                }

                // IsValidPath = true, fo obvioust reasons.
                IsValidPath = true;

                // IsValidDocumentSegment is not automatically false, because provided _Path could end with /.
                IsValidDocumentSegment = false;
                // Path-info counts belong to the old path and are reset; the new path is treated
                // as having none.
                _PathInfoSegmentsCount = 0;
            }
        }

        /// <summary>
        /// Adds given path segment at the end of existing path before file name segment.
        /// </summary>
        /// <param name="Item"> Item to add at the end of existing segments.</param>
        public virtual void Add(string Item)
        {
            if ((_Segments == null))
                ParsePath();

            // A pending document edit is written into its segment first, otherwise the new segment
            // would push the stale name into the middle of the path.
            if (!IsValidDocumentSegment && (_Segments.Count - _PathInfoSegmentsCount > 0))
                _Segments[_Segments.Count - _PathInfoSegmentsCount - 1] = _Document.WholeFileName;
            _Segments.Add(Item);
            // The added item becomes the last segment, so any earlier path-info tail is no longer
            // counted separately.
            _PathInfoSegmentsCount = 0;

            // IsValidDocumentSegment is now true, IsValidPath is now false.
            IsValidDocumentSegment = true;
            IsValidPath = false;

            if (_DocumentLazySlave != null)
                _DocumentLazySlave.Invalidate();
        }

        /// <summary>
        /// Appends string containing more than one segment at the end of Path.
        /// For example Segments = "sub1/sub2/" or "sub1/sub2/filename.asp".
        /// </summary>
        /// <param name="Segments"></param>
        /// <remarks> The string must be constructed such way to enable further parsing of the path.</remarks>
        public virtual void AppendSegments(string Segments)
        {
            if ((!IsValidPath))
                AssemblePath();

            // The whole path is taken as text and re-parsed later, so the segment list and
            // path-info count are thrown away rather than patched.
            _Segments = null;
            _PathInfoSegmentsCount = 0;
            // No slash is inserted here; the caller's string must carry its own separators, for
            // example "sub1/sub2/".
            _Path += Segments;

            // IsValidPath = true, fo obvioust reasons.
            // IsValidDocumentSegment =? - "circumstances" in which next call on Path property (previous call triggers AssemblePath action)
            // match with necesseticy of calling AssemblePath action.
            // Path property cannot be set directly -> we need not reset IsValidPath to false, same as IsValidDocumentSegment.

            if (_DocumentLazySlave != null)
                _DocumentLazySlave.Invalidate();
        }

        /// <summary> Removes segment with given key.</summary>
        public virtual void RemoveAt(int Key)
        {
            if ((_Segments == null))
                ParsePath();

            // Removing the document segment only invalidates the document; removing a path-info
            // segment shrinks the path-info count so the document index stays right.
            if (Key == _Segments.Count - _PathInfoSegmentsCount - 1)
            {
                // If the document segment is removed, IsValidDocumentSegment is not touched -> no
                // assembling will occur since the document is removed.
                if (_DocumentLazySlave != null)
                    _DocumentLazySlave.Invalidate();
            }
            else if (_PathInfoSegmentsCount > 0 && Key > _Segments.Count - _PathInfoSegmentsCount - 1)
                _PathInfoSegmentsCount += -1;

            // IsValidPath is cleared so Path is rebuilt from the remaining segments.
            _Segments.RemoveAt(Key);
            IsValidPath = false;
        }

        /// <summary> Returns or sets segment at given index.</summary>
        public virtual string this[int Key]
        {
            get
            {
                if ((_Segments == null))
                    ParsePath();

                // Reading the document segment while it is stale pulls the current name from the
                // document before returning it.
                if (!IsValidDocumentSegment && Key == _Segments.Count - _PathInfoSegmentsCount - 1)
                {
                    _Segments[Key] = _Document.WholeFileName;
                    IsValidDocumentSegment = true;
                }

                return _Segments[Key];
            }
            set
            {
                if ((_Segments == null))
                    ParsePath();

                _Segments[Key] = value;

                // If it's last segment which changed, IsValidDocumentSegment is set to true, document must
                // be invalidated in order its value is going to be refreshed next time it's asked for.
                if (Key == _Segments.Count - _PathInfoSegmentsCount - 1)
                {
                    // The segment just written holds the document name, so it is current; the
                    // document is told to read its name from here again.
                    IsValidDocumentSegment = true;
                    if (_DocumentLazySlave != null)
                        _DocumentLazySlave.Invalidate();
                }

                IsValidPath = false;
            }
        }

        /// <summary>
        /// Returns count of path items. If document name segment is present and it's not "empty"
        /// it is not included in the count.
        /// </summary>
        public virtual int Count
        {
            get
            {
                if ((_Segments == null))
                    ParsePath();

                // A trailing empty segment marks a directory path and is left out of the count.
                // For "/foo/" the segments are "foo" and "", so Count is 1.
                if (IsDirectory)
                {
                    // Path segments ends with empty string -> document is assemled from
                    // empty name and extension -> does not count in segments collection length.
                    return _Segments.Count - 1;
                }
                else
                    return _Segments.Count;
            }
        }

        /// <summary> Parsing path without Document parsing</summary>
        /// <remarks>
        /// IsDirectory returns true when path ends with / or
        /// when the Document component of URL is empty. First condition is prior to second.
        /// </remarks>
        public virtual bool IsDirectory
        {
            get
            {
                // Unparsed case - Path probably changed only with Path property.
                if ((_Segments == null))
                {
                    // Before parsing, only the raw text is checked; whitespace is trimmed so
                    // "/foo/ " still counts as a directory.
                    return _Path.Trim().EndsWith("/");
                }
                else
                {
                    if (_Segments.Count == 0)
                        return false;
                    else
                    {
                        // Looks little bit ugly because assembling document when is supposed to be.
                        if (!IsValidDocumentSegment && _PathInfoSegmentsCount == 0)
                        {
                            // Only when there are no path-info segments is the last segment the
                            // document, so only then is the pending name copied in before the
                            // emptiness test.
                            _Segments[_Segments.Count - _PathInfoSegmentsCount - 1] = _Document.WholeFileName;
                            IsValidDocumentSegment = true;
                        }
                        return string.IsNullOrEmpty(_Segments[_Segments.Count - 1].Trim());
                    }
                }
            }
        }

        /// <summary>
        /// Assembles _Path property from collection of path segments. Result
        /// is cached in _Path with IsValidPath = true. So there could be certain
        /// overhead with rapid toggling this method (what is improbable).
        /// </summary>
        private void AssemblePath()
        {
            // The check on _Document guards against a stale flag set before any document was ever
            // created.
            if (!IsValidDocumentSegment && _Document is object)
            {
                _Segments[_Segments.Count - _PathInfoSegmentsCount - 1] = _Document.WholeFileName;
                IsValidDocumentSegment = true;
            }

            var PathStrBuilder = new System.Text.StringBuilder("/");
            // Segments are joined with "/" after the fixed leading slash, and a trailing empty
            // segment gives back the trailing slash. For example "a", "" assembles to "/a/".
            for (int i = 0, loopTo = _Segments.Count - 1; i <= loopTo; i++)
            {
                PathStrBuilder.Append(_Segments[i]);
                if (i < _Segments.Count - 1)
                    PathStrBuilder.Append("/");
            }

            _Path = PathStrBuilder.ToString();
            IsValidPath = true;
        }

        /// <summary>
        /// Parses path to it's segments. Result
        /// is cached in _Segments collection. So there could be certain
        /// overhead with rapid toggling this method (what is improbable).
        /// </summary>
        /// <remarks>
        /// Document component of URL is parsed separately in FileName class and is
        /// cached there.
        /// </remarks>
        private void ParsePath()
        {
            // Determiniation whether this._Path was terminated with /
            if (!string.IsNullOrEmpty(_Path))
                PathEndsWithSlash = _Path.EndsWith("/");

            // The list instance is reused when present, so references held to it stay the same
            // list.
            if ((_Segments == null))
            {
                _Segments = new List<string>();
            }
            else
                _Segments.Clear();

            // The document reads its name from the segments, so it must re-read after they are
            // rebuilt.
            if (_DocumentLazySlave != null)
                _DocumentLazySlave.Invalidate();

            int i, j;

            // Since Path private member always starts with / (forward slash), there is going to be always empty
            // segment with key = 0, when the path is solely to root folder (Path = "/")
            // and Path is directory refering by default(Path = "/foo/")
            // Starting parsing from initial pointer to allocate empty segment..
            if (_Path.StartsWith("/"))
            {
                i = 1;
                j = 1;
            }
            else
            {
                i = 0;
                j = 0;
            }

            // Each pass takes the text up to the next slash or the end; a trailing slash is given
            // its final empty segment after the loop.
            while (i < _Path.Length)
            {
                j = _Path.IndexOf('/', i);
                if (j < 0)
                {
                    j = _Path.Length;
                }

                // The end position passed here is j - 1, one before the slash.
                _Segments.Add(Quaretix.InShop.Misc.General.StringUtils.CopySubstring(_Path, i, j - 1));

                // Pointer for next character.
                i = j + 1;
            }

            if (_Path.EndsWith("/"))
                _Segments.Add(string.Empty);

            IsValidDocumentSegment = true;
        }

        #region ILazyMaster<String> Members

        public string GetActualValue(object Sender)
        {
            // Assembling path ensures that document segment is taken in account
            if (_Segments == null)
                ParsePath();

            // Only the document gets the name; any other sender gets an empty string.
            if (ReferenceEquals(Sender, _Document))
            {
                if (_Segments.Count - _PathInfoSegmentsCount > 0)
                    return _Segments[_Segments.Count - _PathInfoSegmentsCount - 1];
                else
                    return "";
            }
            else
                return "";
        }

        /// <summary>
        /// Called when the document is edited. The document itself is now the source of the name,
        /// so the path and the document segment are both marked stale instead of being copied now.
        /// </summary>
        public virtual void SlaveChangedNotification(object Sender)
        {
            // According to definition.
            if (ReferenceEquals(Sender, _Document))
            {
                // Since we cannot ensure that the assemble was before an action on document also functional,
                // we need to reparse path because document might have been changed.
                // We can improve performance in case that document is changed after assemble and
                // document change doesn't depend on parsing path results.
                if (_Segments == null)
                    ParsePath();
                IsValidPath = false;

                // If empty path is provided or Path was terminated with slash (Path will be /), case of default document is returned.
                // Because assembling document is not so fast as common string copy, we prefer empty name and extension.
                // If it's not possible to parse path string, the Path private member also remains the same as before.

                // When segments collection is empty, document name is empty and newly added segment is automatically document name 
                // with IsValidDocumentSegment = false.
                if (_Segments.Count == 0)
                {
                    // An empty path gets a placeholder segment for the document name to be written
                    // into later.
                    _Segments.Add(string.Empty);
                    IsValidDocumentSegment = false;
                }
                else
                {
                    IsValidDocumentSegment = false;
                }
            }
        }

        public virtual IForwardBackwardEnumerator<string> GetEnumerator()
        {
            // Whether _Segments is parsed right now. If yes, document is already assembled,
            if (_Segments == null)
                ParsePath();

            // If invalid doc, segments collection is already invalidated and document is already assembled.
            if (!IsValidDocumentSegment)
            {
                // When there are no segments, the name is added but the flag stays false, so a
                // later call writes into the same index again.
                if (_Segments.Count == 0)
                    _Segments.Add(_Document.WholeFileName);
                else
                {
                    _Segments[_Segments.Count - _PathInfoSegmentsCount - 1] = _Document.WholeFileName;
                    IsValidDocumentSegment = true;
                }
            }

            ForwardBackwardEnumerator<string> Result;

            // Ensures that last segment is not where it's supposed to be the document, when the url ends with
            // character /, since all segments are (if removed document part of segment array) are treated as directories.
            if (IsDirectory)
                Result = new ForwardBackwardEnumerator<string>(_Segments.GetRange(0, _Segments.Count - 1).ToArray());
            else
                Result = new ForwardBackwardEnumerator<string>(_Segments.ToArray());

            // Determines whether last empty segment (which identifies that target is directory and not document) is not excluded (see above).
            // If false, empty segment (when Path ends with slash) is appended at the end of GetValue array.
            if (PathEndsWithSlash.HasValue)
                Result.PathEndsWithSlash = PathEndsWithSlash.Value;
            else
                Result.PathEndsWithSlash = IsDirectory;

            return Result;
        }
        #endregion
    }
}
