/*
 * Binds one cache item to up to four optional data-producing callbacks and forwards each request
 * to the matching one, passing the item as the first argument. A request whose callback was not
 * supplied returns null. It also reports whether the item is deleted and whether it matches a
 * given identity.
 */
using System;

namespace Quaretix.InShop.Misc.Cache
{
    public class CacheDataMaker
    {
        private CacheItem _item = null;

        private GetData _getData = null;
        private GetTypeData _getTypeData = null;
        private GetIndexData _getIndexData = null;
        private GetPartData _getPartData = null;

        public CacheDataMaker(CacheItem item, GetData gData, GetTypeData gTypeData, GetIndexData gIndexData, GetPartData gPData)
        {
            _item = item;

            // Each supplied callback is copied into a new delegate of the same type; absent ones
            // stay null so the getters return null.
            if (gData != null)
                _getData = new GetData(gData);

            if (gTypeData != null)
                _getTypeData = new GetTypeData(gTypeData);

            if (gIndexData != null)
                _getIndexData = new GetIndexData(gIndexData);

            if (gPData != null)
                _getPartData = new GetPartData(gPData);
        }

        /// <summary>
        /// A maker with no item reports its data as deleted.
        /// </summary>
        public bool DataDeleted
        {
            get
            {
                if (_item == null)
                    return true;
                else
                    return _item.DataDeleted;
            }
        }

        /// <summary>
        /// The type and id strings are compared through their GetHashCode values against what the
        /// item stores, so two different strings with equal hashes also match; the numeric ids must
        /// be equal exactly. With an item present, a null objectType or id throws
        /// NullReferenceException.
        /// </summary>
        public bool CompareDataIdentify(string objectType, string id, int userID, int languageID, int userRoleID, int userGroupID, int sessionID)
        {
            if (_item == null)
                return false;
            else if (
                _item.ObjectType == objectType.GetHashCode() &&
                _item.ID == id.GetHashCode() &&
                _item.UserID == userID &&
                _item.LanguageID == languageID &&
                _item.UserRoleID == userRoleID &&
                _item.UserGroupID == userGroupID &&
                _item.SessionID == sessionID
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// The item is passed as it is, even when it is null.
        /// </summary>
        public object GetData()
        {
            if (_getData != null)
                return _getData(_item);
            else
                return null;
        }

        public object GetTypeData(Type typeInstance)
        {
            if (_getTypeData != null)
                return _getTypeData(_item, typeInstance);
            else
                return null;
        }

        /// <summary>
        /// fromIndex and itemsCount go to the callback unchecked.
        /// </summary>
        public object GetIndexData(int fromIndex, int itemsCount, Type typeInstance)
        {
            if (_getIndexData != null)
                return _getIndexData(_item, fromIndex, itemsCount, typeInstance);
            else
                return null;
        }

        public object GetPartData()
        {
            if (_getPartData != null)
                return _getPartData(_item);
            else
                return null;
        }
    }
}
