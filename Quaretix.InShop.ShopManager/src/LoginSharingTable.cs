/*
 * Keeps short-lived pairs of a user id string and an account ID in two concurrent dictionaries, a
 * current one and a previous one, that are rotated by age. RegisterUserID adds to the current
 * table. GetValidIDAccount takes an entry out of either table, so each registration is read once.
 * Both methods first call getValidTables, which under _tableLock snapshots the table references
 * and, depending on the current table's age, rotates or clears them.
 */
using System;
using System.Collections.Concurrent;

namespace Quaretix.InShop.ShopManager
{
    class LoginSharingTable
    {
        /// <summary>
        /// Snapshot of both table references and the time, so a caller works with one consistent
        /// pair even if the fields are replaced afterward.
        /// </summary>
        class ValidTables
        {
            public DateTime TableTime;
            public ConcurrentDictionary<string, int> PrevTable;
            public ConcurrentDictionary<string, int> CurrentTable;
        }

        private ConcurrentDictionary<string, int> _prevTable;
        private ConcurrentDictionary<string, int> _currentTable;

        private DateTime _prevTableTime;
        private DateTime _currentTableTime;

        private object _prevTableLocker;
        private object _currentTableLocker;
        private object _tableLock;

        public LoginSharingTable()
        {
            _tableLock = new object();
            _prevTableLocker = new object();
            _currentTableLocker = new object();
            _currentTableTime = DateTime.Now;
            // _prevTable starts null, which is why readers check it; tables made later by rotation
            // use the default string comparer instead of this one.
            _currentTable = new ConcurrentDictionary<string, int>(StringComparer.InvariantCulture);

        }

        /// <summary>
        /// since there are two threads which manipulate with tables (.NET and CONstream thread)
        /// it could happen that:
        /// thread .NET finds out that the table is too old and calls switchTables.
        /// this is a problem since thread .NET usually doesn't have up-to-date information when
        /// was the last switchTables call. 
        /// therefore I synchronizes the method call by means of locks, checks table time one more time
        /// and calls switchTables only when necessary
        /// </summary>
        /// <returns></returns>
        private ValidTables getValidTables()
        {
            ValidTables t = new ValidTables();

            bool isShort = false;
            bool isVeryShort = false;
            DateTime savedTime = DateTime.MinValue;
            lock (_tableLock)
            {
                savedTime = _currentTableTime;

                // Age over 60 seconds clears both tables; between 30 and 60 seconds the current
                // table becomes the previous one. E.g. a table started at T is rotated by a call
                // at T+45, keeping its entries one more period, but cleared by a call at T+70.
                if (_currentTableTime < DateTime.Now.AddSeconds(-60))
                {
                    isShort = true;
                }
                else if (_currentTableTime < DateTime.Now.AddSeconds(-30))
                    isVeryShort = true;

                t.CurrentTable = _currentTable;
                t.PrevTable = _prevTable;
                t.TableTime = _currentTableTime;
            }
            if (isShort | isVeryShort)
            {
                ConcurrentDictionary<string, int> newTable = new ConcurrentDictionary<string, int>();
                // Acts only if no other caller has replaced the table since the snapshot; the time
                // is compared before the lock is taken again.
                if (savedTime == _currentTableTime)
                {
                    lock (_tableLock)
                    {
                        if (isShort)
                        {
                            createNewTable(newTable);
                        }
                        else
                        {
                            switchTables();
                        }
                        t.CurrentTable = _currentTable;
                        t.PrevTable = _prevTable;
                        t.TableTime = _currentTableTime;
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// Checks the previous table first, then the current one; TryRemove means a second lookup
        /// of the same id returns -1.
        /// </summary>
        public int GetValidIDAccount(string user_id)
        {
            int idAccount = 0;
            ValidTables t = getValidTables();
            if (t.PrevTable != null)
            {
                if (t.PrevTable.TryRemove(user_id, out idAccount))
                {
                    return idAccount;
                }
            }
            if (t.CurrentTable != null)
            {
                if (t.CurrentTable.TryRemove(user_id, out idAccount))
                    return idAccount;
            }
            return -1;
        }

        public void RegisterUserID(string user_id, int IDAccount)
        {
            ValidTables t = getValidTables();
            if (t.CurrentTable != null)
            {
                // TryAdd keeps the first account ID if the same user id is already in the current
                // table.
                t.CurrentTable.TryAdd(user_id, IDAccount);
            }

        }

        /// <summary>
        /// Rotates when the current table is older than 30 seconds, then returns the previous
        /// table; it uses its own two lockers rather than _tableLock.
        /// </summary>
        private ConcurrentDictionary<string, int> PrevTable
        {
            get
            {
                DateTime maxDate = DateTime.Now.AddSeconds(-30);
                lock (_prevTableLocker)
                {
                    if (_currentTableTime < maxDate)
                    {
                        lock (_currentTableLocker)
                        {
                            switchTables();
                        }
                    }
                    return _prevTable;
                }
            }
        }

        /// <summary>
        /// The given dictionary becomes the current table and the previous one is dropped.
        /// </summary>
        private void createNewTable(ConcurrentDictionary<string, int> newTable)
        {
            _currentTable = newTable;
            _currentTableTime = DateTime.Now;
            _prevTable = null;
        }

        private void switchTables()
        {
            _prevTable = _currentTable;
            _currentTableTime = DateTime.Now;
            _currentTable = new ConcurrentDictionary<string, int>();
        }

        private void switchTables(ConcurrentDictionary<string, int> newTable)
        {
            _prevTable = _currentTable;
            _currentTableTime = DateTime.Now;
            _currentTable = newTable;
        }


    }
}
