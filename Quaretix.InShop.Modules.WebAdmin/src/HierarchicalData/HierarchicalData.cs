/*
 * Exposes one DataSet table as a tree that ASP.NET hierarchical controls can walk, and builds
 * nodes on demand instead of caching a tree. A View answers Select for a path, either with the
 * roots or with the children of the row named by the path's last id. Each Node then answers
 * GetChildren, HasChildren and GetParent by scanning the table again through getChildren and
 * findRow. Nodes hold the owning HierarchicalData, their row and their slash-separated path, so
 * every call sees the table's DefaultView as it currently stands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;

namespace Quaretix.InShop.Modules.HierarchicalData
{
    /// <summary>
    /// The rows of a <see cref="DataSet"/>'s one table as a hierarchy for a <see cref="System.Web.UI.WebControls.TreeView"/>:
    /// a row is the child of the row whose id its parent id holds; rows whose parent is none of the table's rows
    /// (null, -1, 0, ...) are the roots. Each node's item is its <see cref="DataRowView"/>, its path the ids from
    /// its root ("/1/5").
    /// </summary>
    public class HierarchicalData : IHierarchicalDataSource
    {
        /// <summary>
        /// Only Tables[0] is used. Rows are always read through DefaultView, so its current
        /// RowFilter and Sort decide which rows appear and in what order.
        /// </summary>
        private readonly DataTable _table;
        private readonly string _idColumnName;
        private readonly string _parentIdColumnName;

        public HierarchicalData(DataSet dataSet, string idColumnName, string parentIdColumnName)
        {
            _table = dataSet.Tables[0];
            _idColumnName = idColumnName;
            _parentIdColumnName = parentIdColumnName;
        }

        /// <summary>
        /// The accessors are empty, so handlers are dropped and the event is never raised; bound
        /// controls are not told when the table changes.
        /// </summary>
        public event EventHandler DataSourceChanged
        {
            add { }
            remove { }
        }

        public HierarchicalDataSourceView GetHierarchicalView(string viewPath)
        {
            return new View(this, viewPath);
        }

        /// <summary>
        /// Each call scans every row once, and for roots it runs findRow per row, so listing roots
        /// costs n² comparisons. Parent and child ids are compared with boxed Equals, which needs
        /// the same type: an Int32 5 does not equal an Int64 5, so both columns must share a type.
        /// Paths extend the parent's, so root 1 gets "/1" and its child 5 gets "/1/5".
        /// </summary>
        private Nodes getChildren(DataRowView parent, string parentPath)
        {
            Nodes result = new Nodes();
            foreach (DataRowView row in _table.DefaultView)
            {
                object parentId = row[_parentIdColumnName];
                bool isChild = parent == null
                    ? findRow(parentId) == null
                    : parentId != DBNull.Value && parentId.Equals(parent[_idColumnName]);
                if (isChild)
                    result.Add(new Node(this, row, parentPath + "/" + row[_idColumnName]));
            }
            return result;
        }

        private DataRowView findRow(object id)
        {
            if (id == DBNull.Value)
                return null;
            foreach (DataRowView row in _table.DefaultView)
            {
                if (id.Equals(row[_idColumnName]))
                    return row;
            }
            return null;
        }

        private class View : HierarchicalDataSourceView
        {
            private readonly HierarchicalData _data;
            private readonly string _viewPath;

            public View(HierarchicalData data, string viewPath)
            {
                _data = data;
                _viewPath = viewPath;
            }

            public override IHierarchicalEnumerable Select()
            {
                if (string.IsNullOrEmpty(_viewPath))
                    return _data.getChildren(null, string.Empty);
                string[] ids = _viewPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                DataRowView row = null;
                foreach (DataRowView candidate in _data._table.DefaultView)
                {
                    // Ids are compared as strings to the last path segment, so "/1/5" looks up the
                    // row whose id prints as "5". The loop does not stop at the first match, so
                    // with duplicate ids the last matching row wins; a path naming no row yields
                    // an empty list.
                    if (Convert.ToString(candidate[_data._idColumnName]) == ids[ids.Length - 1])
                        row = candidate;
                }
                return row == null ? new Nodes() : _data.getChildren(row, _viewPath);
            }
        }

        /// <summary>
        /// Items are always Node instances, which is why GetHierarchyData can cast them directly.
        /// </summary>
        private class Nodes : List<Node>, IHierarchicalEnumerable
        {
            public IHierarchyData GetHierarchyData(object enumeratedItem)
            {
                return (IHierarchyData)enumeratedItem;
            }
        }

        private class Node : IHierarchyData
        {
            private readonly HierarchicalData _data;
            private readonly DataRowView _row;
            private readonly string _path;

            public Node(HierarchicalData data, DataRowView row, string path)
            {
                _data = data;
                _row = row;
                _path = path;
            }

            public bool HasChildren
            {
                // Builds the whole child list only to test its count, which costs a full table
                // scan per call.
                get { return _data.getChildren(_row, _path).Count > 0; }
            }

            public object Item
            {
                get { return _row; }
            }

            public string Path
            {
                get { return _path; }
            }

            public string Type
            {
                get { return typeof(DataRowView).Name; }
            }

            public IHierarchicalEnumerable GetChildren()
            {
                return _data.getChildren(_row, _path);
            }

            public IHierarchyData GetParent()
            {
                // The parent's path is this path without its last "/id" segment, and the parent
                // row is found through this row's parent id; roots give null because findRow
                // matches no row for them.
                int last = _path.LastIndexOf('/');
                DataRowView parent = _data.findRow(_row[_data._parentIdColumnName]);
                return parent == null ? null : new Node(_data, parent, _path.Substring(0, last));
            }

            public override string ToString()
            {
                return Convert.ToString(_row[_data._idColumnName]);
            }
        }
    }
}
