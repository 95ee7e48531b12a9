/*
 * Keeps a raw path string next to a PathParser built from the same text, and shares that parser's
 * document object, so Document reads and writes go straight to the parser's file name. Path
 * returns the stored text until IsValidPath is cleared, then rebuilds it from the parser's
 * segments. Setting Path stores the text and raises Changed only when the new value differs from
 * the old one. ToString returns the stored text without rebuilding it.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    public class PathParserOld
    {
        // Attributes

        bool _IsRelative;

        string _Path;

        private FileName_Lazy _Document;

        private PathParser _Segments;

        private bool IsValidPath;
        private bool IsValidSegments;

        #region Properties

        /// <summary>
        /// Returns the whole path information or resolves the value and invalidates segments.
        /// </summary>
        /// <returns>The whole path information in string format.</returns>
        public string Path
        {
            get
            {
                if (!IsValidPath)
                    AssemblePath();
                return _Path;
            }
            set
            {
                bool RaiseChanged = false;
                if (_Path != value)
                    RaiseChanged = true;
                _Path = value;

                if (RaiseChanged && Changed != null)
                    Changed(this, null);
            }
        }

        /// <summary>
        /// Returns whether the path is resolved relativly or absolutly.
        /// </summary>
        /// <returns>True when path is relative</returns>
        public bool IsRelative
        {
            get
            {
                return _IsRelative;
            }
        }

        public string Document
        {
            get
            {
                return _Document.WholeFileName;
            }
            set
            {
                _Document.WholeFileName = value;
            }
        }

        public FileName DocumentItems
        {
            get
            {
                return _Document;
            }
        }

        public PathParser Segments
        {
            get
            {
                return _Segments;
            }
        }

        #endregion

        public override string ToString()
        {
            return _Path;
        }

        public delegate void ChangedDelegate(object Sender, object arg);

        public event ChangedDelegate Changed;

        public PathParserOld(string Path)
        {
            // _Path keeps the text exactly as given, while the PathParser adds a missing leading
            // slash and turns null or empty into "/". The cast below holds because
            // PathParser.Document creates a FileName_Lazy.
            _Path = Path;
            _Segments = new PathParser(Path);
            _Document = (FileName_Lazy)_Segments.Document;
            IsValidPath = true;
            IsValidSegments = false;
        }

        /// <summary>
        /// Each segment is followed by a slash, so segments "a" and "b" give "a/b/". No leading
        /// slash is written, and Count leaves out the trailing empty segment of a directory path.
        /// </summary>
        private void AssemblePath()
        {
            _Path = "";
            for (int i = 0, loopTo = _Segments.Count - 1; i <= loopTo; i++)
            {
                _Path = _Path + _Segments[i] + "/";
            }
        }

        /// <summary>
        /// Every piece of the split text, empty ones included, is appended through PathParser.Add
        /// after the parser's existing segments. Afterwards, if the parser's first segment is
        /// empty, _IsRelative is set and that segment is removed.
        /// </summary>
        private void ParsePath()
        {
            var SegmentsPart = new List<string>(_Path.Split('/'));
            foreach (string Segment in SegmentsPart)
            {
                _Segments.Add(Segment);
            }
            _IsRelative = false;
            if (_Segments.Count > 0 && string.IsNullOrEmpty(_Segments[0]))
            {
                _IsRelative = true;
                _Segments.RemoveAt(0);
            }
        }
    }
}
