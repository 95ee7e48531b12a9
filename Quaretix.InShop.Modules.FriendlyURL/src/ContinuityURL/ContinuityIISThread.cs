/*
 * Runs a supplied work delegate on a single background thread and registers itself with the
 * ASP.NET hosting environment so that the host can stop it. Start claims the thread slot under
 * _iisLock using the _starting flag, registers the object, then creates and starts the thread
 * unless a stop was requested in the meantime. Work runs the delegate and gives it a callback that
 * reports the stop flag; its finally block clears the slot and unregisters the object. Stop sets
 * the flag and then aborts the thread, either at once or after waiting. Reset clears both so that
 * Start can run again. LockBool holds a boolean that threads share through Interlocked calls.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Threading;

namespace Quaretix.InShop.Modules.FriendlyURL.ContinuityURL
{
    internal class ContinuityIISThread : IRegisteredObject
    {
        /// <summary>
        /// Guards _iisThread, which Start, Stop and the finally block of Work all touch.
        /// </summary>
        private object _iisLock = new object();
        private Thread _iisThread = null;
        /// <summary>
        /// Set by Stop and read by the worker through the d_Stopped callback; while it is true,
        /// Start creates no thread until Reset clears it.
        /// </summary>
        private LockBool _stoped = new LockBool(false);
        /// <summary>
        /// True while one Start call is between claiming the slot and starting the thread, so a
        /// concurrent Start finds it set and does nothing.
        /// </summary>
        private LockBool _starting = new LockBool(false);

        /// <summary>
        /// The worker receives the Start argument, the settings given to the constructor, and a
        /// callback that it should poll to learn whether to stop.
        /// </summary>
        public delegate void d_DoWork(object O, ContinuityURLSettings Settings, d_Stopped Stopped);
        private ContinuityURLSettings _settings = null;
        private d_DoWork _doWork = null;

        public delegate bool d_Stopped();

        public ContinuityIISThread(ContinuityURLSettings settings, d_DoWork doWork)
        {
            _settings = settings;
            _doWork = doWork;
        }

        private Boolean Stoped
        {
            get { return _stoped.Bool; }
            set { _stoped.Bool = value; }
        }

        public void Start(object o, ThreadPriority Priority)
        {
            bool work = false;
            lock (_iisLock)
            {
                // Only the caller that finds no running thread and no Start in progress gets work
                // set to true.
                if (_iisThread == null && _starting.Bool == false)
                {
                    _starting.Bool = true;
                    work = true;
                }
            }

            if (_starting.Bool && work)
            {
                if (!Stoped)
                {
                    WorkStarted();
                   
                    _iisThread = new Thread(new ParameterizedThreadStart(this.Work));
                    _iisThread.Priority = Priority;                    
                    // Stop may have run after the check above; in that case the new thread is
                    // aborted before it ever starts.
                    if (Stoped)
                    {                        
                        try
                        {
                            _iisThread.Abort();
                        }
                        catch
                        {                            
                        }
                    }
                    else
                    {
                        _iisThread.Start(o);
                    }
                }
                // Cleared on every path through this block so that later Start calls can claim the
                // slot again.
                _starting.Bool = false;
            }
        }

        /// <summary>
        /// The hosting environment calls this through IRegisteredObject when it shuts down. The
        /// flag is set first so that the worker's callback returns true even if no thread reference
        /// is found.
        /// </summary>
        public void Stop(bool immediate)
        {
            Stoped = true;

            // The reference is copied under the lock because the finally block of Work sets
            // _iisThread to null when the thread ends.
            Thread thr = null;
            lock (_iisLock)
            {
                if (_iisThread != null)
                {
                    thr = _iisThread;
                }
            }

            if (thr != null)
            {
                if (immediate)
                {
                    try
                    {
                        thr.Abort();
                    }
                    catch
                    {                        
                    }
                }
                else
                {
                    // When not immediate, the worker gets 5000 ms to notice the flag and return
                    // before it is aborted.
                    if (!thr.Join(5000))
                    {
                        try
                        {
                            thr.Abort();
                        }
                        catch
                        {                            
                        }
                    }
                }
            }
        }

        public void Reset()
        {
            Stoped = false;
            _iisThread = null;
        }

        private void WorkStarted()
        {
            HostingEnvironment.RegisterObject(this);
        }

        private void WorkFinished()
        {
            HostingEnvironment.UnregisterObject(this);
        }

        /// <summary>
        /// The finally block runs even when the delegate throws or the thread is aborted, so the
        /// slot is freed and the object is unregistered either way.
        /// </summary>
        private void Work(object o)
        {
            try
            {
                if (_doWork != null)
                {
                    // The lambda reads Stoped on each call, so the worker sees a Stop issued after
                    // it started.
                    _doWork(o, _settings, () => { return Stoped; });
                }
            }
            finally
            {                
                lock (_iisLock)
                {
                    _iisThread = null;                    
                    this.WorkFinished();
                }
            }
        }
    }

    /// <summary>
    /// Stores the boolean as 0 or 1 in an Int64 and reads or writes it only through Interlocked, so
    /// threads see the latest value without taking a lock.
    /// </summary>
    internal class LockBool
    {
        private Int64 _value = 0;

        public LockBool() { }

        public LockBool(Boolean initValue)
        {
            if (initValue)
            {
                _value = 1;
            }
        }

        public Boolean Bool
        {
            get
            {
                return (System.Threading.Interlocked.Read(ref _value) == 1);
            }

            set
            {
                if (value)
                    System.Threading.Interlocked.Exchange(ref _value, 1);
                else
                    System.Threading.Interlocked.Exchange(ref _value, 0);
            }
        }

        /// <summary>
        /// Stores the new value and returns true if the previous value was true.
        /// </summary>
        public Boolean Change(Boolean value)
        {
            if (value)
                return (System.Threading.Interlocked.Exchange(ref _value, 1) == 1);
            else
                return (System.Threading.Interlocked.Exchange(ref _value, 0) == 1);
        }
    }
}
