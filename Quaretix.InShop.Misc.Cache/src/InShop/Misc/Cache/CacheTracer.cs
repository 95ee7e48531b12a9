/*
 * Collects trace lines in memory and writes them to a CacheFileLog in one batch when flushed,
 * optionally tagged with a priority that callers can raise as work goes on. A tracer built with
 * enabled false ignores every Add and flush, so callers can trace unconditionally.
 */
using System.Collections.Generic;
using Quaretix.InShop.Misc.FileLog;

namespace Quaretix.InShop.Misc.Cache
{
    /// <summary>Trasovací objekt zapisující do souborového logu CacheManageru</summary>
    public class CacheTracer
    {
        private CacheFileLog _fileLog;
        private List<string> _lines = new List<string>();
        private bool _enabled = false;
        private LoggingPriority _priority = LoggingPriority.Normal;

        internal CacheTracer(CacheFileLog log, bool enabled)
        {
            _fileLog = log;
            _enabled = enabled;
        }

        internal CacheTracer(CacheFileLog log, bool enabled, LoggingPriority priority)
        {
            _fileLog = log;
            _enabled = enabled;
            _priority = priority;
        }

        internal LoggingPriority LogPriority
        {
            get { return this._priority; }
        }

        /// <summary>
        /// With bIfGreater true, a value that does not compare greater than the current one is
        /// ignored, so the priority can only rise. With false, the given value replaces the current
        /// one.
        /// </summary>
        internal void LogPrioritySet(LoggingPriority priority, bool bIfGreater)
        {
            if (bIfGreater)
            {
                if (priority > _priority)
                {
                    _priority = priority;
                }
            }
            else
            {
                _priority = priority;
            }
        }

        internal void Add(string Line)
        {
            if (!this._enabled) return;
            _lines.Add(Line);
        }

        internal void Flush()
        {
            if (!this._enabled) return;
            // Writes with the file log's default priority rather than _priority, then empties the
            // buffer so each line is written once.
            foreach (string Line in _lines) { _fileLog.Write(Line); }
            _lines.Clear();
        }

        internal void FlushWithPriority()
        {
            // Uses whatever priority LogPrioritySet left, which is Normal unless the constructor
            // was given another.
            FlushWithPriority(this._priority);
        }

        /// <summary>
        /// Lines are written only when the log's minimum priority is below the requested one or
        /// the request is Enforced. The buffer is cleared either way, so lines that are
        /// filtered out are lost.
        /// </summary>
        internal void FlushWithPriority(LoggingPriority priority)
        {
            if (!this._enabled) return;

            if (_fileLog.GetMinPriorityToLog() < priority || priority == LoggingPriority.Enforced)
            {
                foreach (string Line in _lines)
                {
                    _fileLog.Write(Line, priority);
                }
            }
            _lines.Clear();
        }
    }
}
