/*
 * Buffers log lines in a queue and appends them to a file when a one-shot timer fires, when the
 * queue grows past a line limit, or on an explicit flush. Before appending, a file at or over the
 * size limit is rotated to .old. A cached priority threshold filters writes; it becomes NONE while
 * the log is disabled or disposed, and subscribers are told whenever it is recomputed. Caller
 * threads and the timer thread share the queue, the timer and these settings under one lock
 * object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Timers;

namespace Quaretix.InShop.Modules.FriendlyURL {
	public class FileLog : IDisposable {
		public delegate void LoggingPriorityChangeDelegate(LoggingPriority NewLoggingPriority);
		public event LoggingPriorityChangeDelegate LoggingPriorityChanged {
			add {
				lock(CacheAndTimerLock) {
					this._LoggingPriorityChangedDelegates += value;
					// A new subscriber is called at once with the configured _MinPriority, not the
					// cached threshold, so it can be told a level even while the log is disabled.
					if(value != null)
						value(this._MinPriority);
				}
			}
			remove { lock(CacheAndTimerLock) { this._LoggingPriorityChangedDelegates -= value; }; }
		}
		private string _FileName;
		private int _Interval;
		private int _MaxCachedLines = 300;
		private Queue<string> Cache;
		private Timer CacheFlushTimer;
		private int _FlushErrorCounter;
		private LoggingPriority _MinPriority;
		private int _MaxFileSize;
		private Object CacheAndTimerLock = new Object();
		private bool _Disposed = false;
		private LoggingPriorityChangeDelegate _LoggingPriorityChangedDelegates;
		/// <summary>
		/// Cached threshold read by Write and by PriorityEnabledTest; the latter reads it without
		/// taking the lock.
		/// </summary>
		private LoggingPriority _PrecalculatedMinLoggingPriority = LoggingPriority.NORMAL;
		private bool _Enabled = true;

		public FileLog(
			string FileName, int Interval, LoggingPriority MinPriority, int MaxFileSize) 
			: this(FileName, Interval, MinPriority, MaxFileSize, null) 
		{}

		public FileLog(
			string FileName, int Interval, LoggingPriority MinPriority, int MaxFileSize, LoggingPriorityChangeDelegate PriorityChanged
		) {
			this._FileName = FileName;
			this._Interval = Interval;
			this._MinPriority = MinPriority;
			this._FlushErrorCounter = 0;
			this._MaxFileSize = MaxFileSize;

			if(PriorityChanged != null)
				this.LoggingPriorityChanged += PriorityChanged;

			// A handler passed to this constructor is called twice: once by the add accessor, then
			// again here.
			this.FireLoggingPriorityChanged();
		}

		private void FireLoggingPriorityChanged() {
			// _PrecalculatedMinLoggingPriority is refreshed on every call; attached handlers,
			// if any, are then notified of the new value.
			{
				lock(CacheAndTimerLock) {
					if(!this._Enabled || this._Disposed)
						this._PrecalculatedMinLoggingPriority = LoggingPriority.NONE;
					else
						this._PrecalculatedMinLoggingPriority = this._MinPriority;

					if(_LoggingPriorityChangedDelegates != null)
						this._LoggingPriorityChangedDelegates(this._PrecalculatedMinLoggingPriority);
				}
			}
		}

		/// <summary>
		/// Finalization flushes pending lines but keeps the timer object, because Dispose(false)
		/// skips that branch.
		/// </summary>
		~FileLog() {
			this.Dispose(false);
		}

		public bool Enabled {
			get { 
				lock(CacheAndTimerLock) {
					return this._Enabled; 
				}
			}
			set { 
				lock(CacheAndTimerLock) {
					if(this._Enabled != value) {
						this._Enabled = value;
						this.FireLoggingPriorityChanged();
					}
				}
			}
		}

		public int MaxCachedLines {
			get {
				lock(CacheAndTimerLock) {
					return _MaxCachedLines;
				}
			}
			set {
				lock(CacheAndTimerLock) {
					this._MaxCachedLines = value;
					if(Cache != null) {
						// Lowering the limit below the current queue length writes the queue out
						// at once.
						if(Cache.Count > this._MaxCachedLines) {
							this._Flush();
						}
					}
				}
			}
		}

		public bool PriorityEnabledTest(LoggingPriority Priority) {
			return (Priority >= this._PrecalculatedMinLoggingPriority);
		}

		public void Write(string Text, LoggingPriority Priority) {
			this.Write(Text, Priority, false);
		}

		public void Write(string Text, LoggingPriority Priority, bool ForcedWrite) {
			lock(CacheAndTimerLock) {
				// The non-short-circuit | lets ForcedWrite bypass the threshold, so forced lines
				// are queued even when disabled.
				if(Priority >= this._PrecalculatedMinLoggingPriority | ForcedWrite) {
					this.ProtectedWrite(Text, ForcedWrite);
				}
			}		
		}

		private string GetExceptionErrorString(Exception E) {
			if(E == null)
				return "No Exception to log.";
			else {
				StringBuilder SB = new StringBuilder();

				SB.Append(E.Message);
				SB.Append(E.StackTrace);

				// Only the outer exception's Data entries are listed, and null values are skipped.
				if(E.Data != null && E.Data.Count > 0) {
					SB.AppendLine("\r\n  Data:");
					foreach(object o in E.Data.Keys) {
						if(E.Data[o] != null)
							SB.AppendLine("    " + o + ": " + E.Data[o].ToString());
					}
				}
				
				int k = 0;
				Exception InnerException = E.InnerException;
				while(InnerException != null && k < 10){ //Omezim 10 levelu jako ochranu proti zacykleni..
					SB.Append("\r\nInnerException=");

					SB.Append(InnerException.Message);
					SB.Append(InnerException.StackTrace);
					InnerException = InnerException.InnerException;
					k++;
				}

				return SB.ToString();
			}
		}

		public void Write(Exception E, LoggingPriority Priority) {
			this.Write(E, Priority, false);
		}

		public void Write(Exception E, LoggingPriority Priority, bool ForcedWrite) {
			this.Write(GetExceptionErrorString(E), Priority, ForcedWrite);
			// Exception writes always flush at once, whether or not the priority filter let the
			// line through.
			this.Flush();			
		}

		public void Write(string Text) {
			this.Write(Text, false);
		}

		public void Write(string Text, bool ForcedWrite) {
			lock(CacheAndTimerLock) {
				// Lines without a priority pass unless the cached threshold's integer value is
				// int.MaxValue, or always when forced.
				if((int)_PrecalculatedMinLoggingPriority < int.MaxValue | ForcedWrite) {
					this.ProtectedWrite(Text, ForcedWrite);
				}
			}		
		}

		/// <summary>
		/// Callers hold CacheAndTimerLock. Empty or null text is queued as a bare blank line with
		/// no timestamp.
		/// </summary>
		protected void ProtectedWrite(string Text, bool ForcedWrite) {
			if(this.Cache == null)
	      this.Cache  = new Queue<string>();

      if(string.IsNullOrEmpty(Text))
        Cache.Enqueue("");
      else {
        string prefix = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff");
				if(ForcedWrite)
					prefix += " - Forced - ";
				else
					prefix += " - ";
        Cache.Enqueue(prefix + Text);
      }

			// The timer exists only while lines are pending; _Flush sets it to null once the queue
			// empties, so the next write creates a new one.
			if(this.CacheFlushTimer == null) {
				this.CacheFlushTimer = new Timer();
				this.CacheFlushTimer.Interval = this._Interval;
				this.CacheFlushTimer.AutoReset = false; //Timer po uplynuti nepokracuje, zapina se rucne po vlozeni polozky do seznamu
				this.CacheFlushTimer.Elapsed += new ElapsedEventHandler(CacheFlushTimer_Elapsed);
				this.CacheFlushTimer.Start();
			}
			// With the default limit of 300, queuing the 301st line flushes synchronously on the
			// writing thread.
			if(this.Cache.Count > this._MaxCachedLines) {
				this._Flush();
			}
		}

		/// <summary>
		/// Runs on a timer thread; _Flush takes the same lock as the writers.
		/// </summary>
		private void CacheFlushTimer_Elapsed(object sender, ElapsedEventArgs e) {
			this._Flush();
		}

		public void Flush() {
			this._Flush();
		}

		private void _Flush() {
			lock(CacheAndTimerLock) {
				if(Cache != null) {
					try {
						FileInfo oFile = new FileInfo(_FileName);
						//Zkusime synchronizovat zurnal (zlimitujeme mu tedy velikost)
						if(_MaxFileSize > 0) {
							if(oFile.Exists) {
								if(oFile.Length >= _MaxFileSize) {
									string BackupErrorMessage;
									if(!this.BackupFile(out BackupErrorMessage))
										this.Cache.Enqueue(BackupErrorMessage);

									//A znovu uchopime soubor, k zapisu bude musit byt novy..
									oFile = new FileInfo(_FileName);
								}
							}
						}
						// AppendText creates the file if it does not exist.
						using(StreamWriter oWriter = oFile.AppendText()) {
							while(Cache.Count > 0) {
								oWriter.WriteLine(Cache.Dequeue());						
							}
						}

						this._FlushErrorCounter = 0;
					}
					catch(Exception exc) {
						// The first five consecutive failures queue an error line and keep the
						// pending lines for a retry. The sixth discards the queue and disables
						// logging, which also sets the threshold to NONE.
						this._FlushErrorCounter++;
						if(_FlushErrorCounter <= 5) {
							//Doufam ze se chyba vprostred zpracovani zalogovat podari..
							Cache.Enqueue("EXCEPTION! " + exc.Message + " v " + exc.Source);
						}
						else {
							//Po vice nez 5 neuspesnych pokusech zahodime frontu a logovani vypneme
							Cache.Clear();
							this.Enabled = false;
						}
					}

					//Pokud je seznam prazdny, zrusime ho i s casovacem
					if(Cache.Count == 0) {
						// Once the queue is drained, both the queue and the timer are dropped, so
						// the next write starts a new batch.
						Cache = null;
						CacheFlushTimer = null;
					}
					else if(CacheFlushTimer != null) {
						// Lines are still pending after a failure, so the one-shot timer is
						// restarted to retry.
						CacheFlushTimer.Start();
					}
				}
			}
		}

		/// <summary>
		/// Presune aktualni soubor na .old (predchozi .old na .old.old) a .old.old smaze
		/// </summary>
		protected bool BackupFile(out string ErrorMessage) {
			try {
				FileInfo fi = new FileInfo(this._FileName);
				// A missing log file counts as success, with a null message.
				if(fi.Exists) {
					string NewFileName = this._FileName + ".old";
					string NewFileNameOld = this._FileName + ".old.old";
					FileInfo NewFile = new FileInfo(NewFileName);
					FileInfo NewFileBackup;
					if(NewFile.Exists) {
						NewFileBackup = new FileInfo(NewFileNameOld);
						if(NewFileBackup.Exists)
							NewFileBackup.Delete();

						NewFile.MoveTo(NewFileNameOld);
					}

					fi.MoveTo(NewFileName);

					// Deleting .old.old again leaves only the .old copy after a successful
					// rotation.
					NewFileBackup = new FileInfo(NewFileNameOld);
					if(NewFileBackup.Exists)
						NewFileBackup.Delete();

				}
			}
			catch(Exception exc) {
				ErrorMessage = exc.Message + exc.StackTrace;
				return false;
			}

			ErrorMessage = null;
			return true;
		}

		public string FileName {
			get {
				lock(CacheAndTimerLock) {
					return _FileName;
				}
			}
		}

		public LoggingPriority MinPriority {
			get {
				lock(CacheAndTimerLock) {
					return _MinPriority;
				}
			}
			set {
				lock(CacheAndTimerLock) {
					if(this._MinPriority != value) {
						this._MinPriority = value;
						this.FireLoggingPriorityChanged();
					}
				}
			}
		}

		#region IDisposable Members

		public void Dispose(bool disposing) {
			lock(CacheAndTimerLock) {
				if(!_Disposed) {
					// Pending lines are written before the disposed flag is set, and the flag
					// stops later Dispose calls from doing anything.
					_Flush();
					if(disposing) {
						Cache = null;
						if(CacheFlushTimer != null) {
							CacheFlushTimer.Dispose();
							CacheFlushTimer = null;
						}
					}
					_Disposed = true;
					// Subscribers are notified after disposal, so they receive NONE.
					this.FireLoggingPriorityChanged();
				}
			}
		}

		void IDisposable.Dispose() {
			this.Dispose(true);
		}

		#endregion
	}
}
