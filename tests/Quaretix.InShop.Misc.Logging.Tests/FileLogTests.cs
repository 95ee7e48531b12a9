/*
 * Writes an exception whose inner exception has a Data entry with an int key to a temporary log
 * file. The test then reads the whole file and expects that entry as [42=order].
 */
using System;
using System.IO;
using Quaretix.InShop.Misc.FileLog;
using Xunit;

namespace Quaretix.InShop.Misc.Logging.Tests
{
    public class FileLogTests : IDisposable
    {
        /// <summary>
        /// Each test instance uses a unique file, which Dispose deletes, ignoring failures.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "filelog-tests-" + Guid.NewGuid().ToString("N") + ".log");

        public void Dispose()
        {
            try { File.Delete(_file); } catch { }
        }

        [Fact]
        public void ExceptionWithANumberedDataEntryIsLogged()
        {
            Exception inner = new InvalidOperationException("inner");
            inner.Data[42] = "order";
            using (FileLog.FileLog log = new FileLog.FileLog(_file, 60000, LoggingPriority.ALL, 0))
                log.Write("Save", new Exception("outer", inner));
            Assert.Contains("[42=order]", File.ReadAllText(_file));
        }
    }
}
