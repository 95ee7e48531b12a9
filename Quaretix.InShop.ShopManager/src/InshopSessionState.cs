/*
 * Provides a string-keyed store that sends reads and writes to the current ASP.NET session when
 * there is one, and otherwise keeps the values in its own dictionary base. The indexer and Add
 * check once whether a session exists and cache the answer in a nullable flag. Remove, Count,
 * IsNewSession and CopyTo check HttpContext again on every call. CopyToInternal copies the live
 * session into the base dictionary and forces the flag to false, so later indexer and Add calls
 * use that copy even while a session is present.
 */
using System.Collections.Generic;
using System.Web;

namespace Quaretix.InShop.ShopManager
{
	public class InshopSessionState : Dictionary<string, object>
	{
		public new object this[string key]
		{
			get
			{
				// The availability test runs once per instance; after that the cached flag
				// decides, so a session that appears later is not used by this path.
				if (!_isCurrentHttpContext.HasValue)
					_isCurrentHttpContext = HttpContext.Current != null && HttpContext.Current.Session != null;
				if (_isCurrentHttpContext.Value)
					return HttpContext.Current.Session[key];
				else
				{
					object value = null;
					// A missing key yields null instead of the KeyNotFoundException the base
					// indexer would throw.
					if (TryGetValue(key, out value))
						return value;
					else
						return null;
				}
			}
			set
			{
				if (!_isCurrentHttpContext.HasValue)
					_isCurrentHttpContext = HttpContext.Current != null && HttpContext.Current.Session != null;
				if (_isCurrentHttpContext.Value)
				{
					HttpContext.Current.Session[key] = value;
				}
				else
				{
					// Assigning through the base indexer overwrites an existing key, whereas Add
					// would throw on a duplicate.
					base[key] = value;
				}
			}
		}
		public new void Add(string key, object value)
		{
			if (!_isCurrentHttpContext.HasValue)
				_isCurrentHttpContext = HttpContext.Current != null && HttpContext.Current.Session != null;
			if (_isCurrentHttpContext.Value)
				HttpContext.Current.Session.Add(key, value);
			else
				base.Add(key, value);
		}
		public new void Remove(string key)
		{
			if (HttpContext.Current != null && HttpContext.Current.Session != null)
				HttpContext.Current.Session.Remove(key);
			else
				base.Remove(key);
		}
		public bool IsNewSession
		{
			get
			{
				if (HttpContext.Current != null && HttpContext.Current.Session != null)
					return HttpContext.Current.Session.IsNewSession;
				else
					return true;
			}
		}
		public void CopyToInternal()
		{
			if (HttpContext.Current != null && HttpContext.Current.Session != null)
			{
				// Clearing first drops local keys that are not in the session snapshot.
				Clear();
				foreach (string key in HttpContext.Current.Session.Keys)
				{
					base.Add(key, HttpContext.Current.Session[key]);
				}
			}
			_isCurrentHttpContext = false;
		}
		internal void CopyTo(string[] arItems, int index)
		{
			if (HttpContext.Current != null && HttpContext.Current.Session != null)
				HttpContext.Current.Session.CopyTo(arItems, index);
			else
			{
				Keys.CopyTo(arItems, index);
			}
		}
		public new int Count
		{
			get
			{
				if (HttpContext.Current != null && HttpContext.Current.Session != null)
					return HttpContext.Current.Session.Count;
				else
					return base.Count;
			}
		}
		Dictionary<string, object> _internalState;
		bool? _isCurrentHttpContext = null;
	}
}
