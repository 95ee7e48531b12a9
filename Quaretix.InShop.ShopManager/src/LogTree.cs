/*
 * Records nested, named timing intervals as a tree and renders them as indented text.
 * TimeLogTree.Start opens a new item when the last one at that level is closed; otherwise it
 * passes the name down to the open item's Children, so the chain of open items holds the nesting.
 * Stop follows the same chain down to the open item with that name. Names are compared
 * case-insensitively. Each TimeLogItem times its span with a Stopwatch between Start and Close and
 * keeps wall-clock start and finish times for display.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Quaretix.InShop.ShopManager
{
	public class TimeLogTree : List<TimeLogItem>
	{
		public TimeLogItem LastItem
		{
			get
			{
				if (Count > 0) {
					return this[Count - 1];
				}
				else
					return null;
			}
		}
		int _totalCount = 0;

		public void Start(string name)
		{
			if (LastItem == null || LastItem.Closed)
			{
				_totalCount++;
				TimeLogItem li = new TimeLogItem();
				li.Start(name);
				Add(li);
			}
			else
			{
				// Starting a name equal to the open item's own name is ignored, so a repeated
				// start of the same operation does not nest under itself.
				if (LastItem != null && string.Compare(LastItem.Name, name, true) != 0)
				{
					_totalCount++;
					LastItem.Children.Start(name);
				}
			}
		}

		public void Stop(string name)
		{
			if (LastItem != null && !LastItem.Closed)
			{
				if (string.Compare(LastItem.Name, name, true) == 0)
				{
					LastItem.Close(name);
					// After the last item closes, the sibling before it is dropped if that sibling
					// took under 10 ms; e.g. siblings of 4 ms and 30 ms leave only the 30 ms one.
					if (Count > 1 && this[Count - 2].Elapsed.TotalMilliseconds < 10) // pokud je posledni nekonecne kratke, tak bude vetsinou jen zbytecne zdrzovat. 
						RemoveAt(Count - 2);
				}
				else
					LastItem.Children.Stop(name);
			}
		}

		/// <summary>
		/// Closes only the last item at this level; any open children inside it stay open.
		/// </summary>
		internal void Stop()
		{
			if (LastItem != null && !LastItem.Closed)
			{
				LastItem.Close();
			}
		}

		public string Url { get; set; }

		/// <summary>
		/// najde nejdelsi kratkou operaci ve strome.
		/// pokud noChildren=true, pak operace musi byt bez dalsich potomku
		/// pokud je uzavrena.
		/// </summary>
		internal TimeLogItem GetLongestItem(bool noChildren)
		{
			TimeLogItem maxItem = null;
			foreach (TimeLogItem item in this)
			{
				// With noChildren, an item that has children is replaced by the longest closed
				// leaf below it, so only leaves compete; without it, every closed item at this
				// level competes directly. Open items are skipped in both cases.
				if (item.Children.Count > 0 & noChildren)
				{
					TimeLogItem maxitemChild = item.Children.GetLongestItem(noChildren);
					if (maxitemChild != null)
					{
						if (maxItem == null)
							maxItem = maxitemChild;
						else if (maxitemChild.Elapsed > maxItem.Elapsed)
							maxItem = maxitemChild;
					}
				}
				else
					if (item.Closed)
				{
					if (maxItem == null)
						maxItem = item;
					else if (item.Elapsed > maxItem.Elapsed)
						maxItem = item;
				}
			}
			return maxItem;
		}

		#region Overrides

		public override string ToString()
		{
			string result = string.Empty;
			if (!string.IsNullOrEmpty(Url))
				result += "Url: " + Url + "\r\n";
			foreach (TimeLogItem item in this)
			{
				result += item.ToString(0);
			}
			return result;
		}

		#endregion
	}

	public class TimeLogItem
	{
		private string _name = null;
		private DateTime _started;
		private DateTime _finished;
		private Stopwatch _sw; // po urcitem case treba vypnout
		bool _opened = true;
		TimeSpan _elapsed = new TimeSpan(0);
		TimeLogTree _children = new TimeLogTree();

		public string Name
		{
			get { return _name; }
		}

		public void Start(string name)
		{
			_started = DateTime.Now;
			_name = name;
			_sw = Stopwatch.StartNew();
		}

		public bool Closed
		{
			get { return !_opened; }
		}

		public DateTime Started
		{
			get { return _started; }
		}

		public DateTime Finished
		{
			get { return _finished; }
		}

		public TimeSpan Elapsed
		{
			get { return _elapsed; }
		}

		public void Close(string name)
		{
			if (string.Compare(Name, name, true) == 0)
			{
				// The item closes first and then its last open child is closed, so stopping a
				// parent also ends its current child.
				Close();
				Children.Stop();
			}
			else
				Children.Stop(name);
		}

		public void Close()
		{
			if (_opened)
			{
				_opened = false;
				_sw.Stop();
				// Elapsed stays zero until Close; the stopwatch is released once its value has
				// been copied.
				_elapsed = _sw.Elapsed;
				_finished = DateTime.Now;
				_sw = null;
			}
		}

		public TimeLogTree Children
		{
			get { return _children; }
		}

		#region Overrides

		public override string ToString()
		{
			return ToString(0);
		}

		public string ToString(int level)
		{
			string result = string.Empty;
			// Each level indents by two spaces and the name column shrinks by the same amount, so
			// the start column stays aligned.
			string space = new string(' ', level*2);
			if (Closed)
				result += space +
					formatLen(Name, 70 - level*2)
					+ " - start: " + Started.ToString("HH:mm:ss.fff")
					+ ", finish: " + Finished.ToString("HH:mm:ss.fff")
					+ ", duration: " + Elapsed.TotalMilliseconds
					+ " ms \r\n";
			else
				result += space + formatLen(Name, 70 - level*2)
					+ " - start: " + Started.ToString("HH:mm:ss.fff")
					+ ", unfinished  \r\n";
			foreach (TimeLogItem item in Children)
			{
				result += item.ToString(level+1);
			}
			return result;
		}

		/// <summary>
		/// Pads a name to len characters so the time columns line up; a longer name is returned
		/// whole and pushes its row's columns to the right.
		/// </summary>
		static string formatLen(string text, int len)
		{
			if (text.Length > len)
				return text;
			return (text + new string(' ', len)).Substring(0,len);
		}

		#endregion

	}
}
