/*
 * Adds a delayed, randomized deletion schedule to a subset id. SetToDelete sets when deletion may
 * start and how long the window lasts, and the properties then report those times and whether the
 * item should be dropped now. The cutoff is drawn at random again on each read, so the answer can
 * change between reads inside the window.
 */
using System;

namespace Quaretix.InShop.Misc.Cache
{
    public class CacheItemSubset : CacheSubset
    {
        public const int cAddDeleteMinutes = 2;

        int _timeToDelete;
        int _timeDelayDelete;

        LockBool _lbDelete=new LockBool(false);

        LockDateTime _ldtDelete=null;
        LockDateTime _ldtDeleteSince=null;

        /// <summary>
        /// Only the ID is taken from the given subset.
        /// </summary>
        public CacheItemSubset(CacheSubset subset)
            : base(subset.ID)
        {
        }

        public bool ToDelete
        {
            get
            {
                return _lbDelete.Bool;
            }
        }

        public DateTime DateTimeToDelete
        {
            get
            {
                // Without a schedule this returns DateTime.MaxValue; DateTimeDeleteSince returns
                // DateTime.MinValue.
                if (_lbDelete.Bool)
                    return _ldtDelete.DateTime;
                else
                    return DateTime.MaxValue;
            }
        }

        public DateTime DateTimeDeleteSince
        {
            get
            {
                if (_lbDelete.Bool)
                {
                    return _ldtDeleteSince.DateTime;
                }
                else
                    return DateTime.MinValue;
            }
        }

        public bool RandomDeleteBeforeTimeElapse
        {
            get
            {
                if (!_lbDelete.Bool)
                    return false;
                else if (DateTime.Now >= _ldtDeleteSince.DateTime)
                {
                    // Example: SetToDelete(60, 30) at 12:00:00 gives a start of 12:00:30 and a
                    // deletion time of 12:01:30; the cutoff is 12:00:30 plus a random number of
                    // seconds from StaticRandom.Rand(0, 60), and the result is true once now is
                    // past it.
                    TimeSpan randomDelay = new TimeSpan(0, 0, StaticRandom.Rand(0, _timeToDelete));
                    DateTime randomTimeBack = _ldtDelete.DateTime.AddSeconds(-1 * _timeToDelete) + randomDelay;
                    return DateTime.Now > randomTimeBack;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Calling this again reschedules from the current time.
        /// </summary>
        public void SetToDelete(int TimeToDelete, int TimeDelayDelete)
        {
            _timeToDelete = TimeToDelete;
            _timeDelayDelete = TimeDelayDelete;
            // The flag is set after the two times are assigned, so a reader on another thread that
            // sees it also sees them.
            _ldtDeleteSince = new LockDateTime(DateTime.Now.AddSeconds(TimeDelayDelete));
            _ldtDelete = new LockDateTime(DateTime.Now.AddSeconds(TimeToDelete + TimeDelayDelete));
            _lbDelete.Bool = true;
        }
    }
}
