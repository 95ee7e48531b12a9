/*
 * Collects change notifications about business objects for a listener and hands them over in
 * batches. ChangesListenerHelper subscribes to the core's AfterChangeObject event when it is
 * constructed. It keeps each change whose type the listener declares as a dependency as a
 * ChangeItem in a list. ApplyChanges passes the collected list to the listener and then empties
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Designer.Modules {
	#region ChangeItem

	/// <summary>
	/// One recorded change, holding the changed object's key, save state, type and optional parent
	/// ID as received from AfterChangeObject.
	/// </summary>
	public class ChangeItem {

		#region Properties

		public int Key { get; set; }

		public EnumSaveState ActionState { get; set; }

		public Type Type { get; set; }

		public int? ParentID { get; set; } 

		#endregion
	}

	#endregion

	#region ChangeListenerHelper

	public class ChangesListenerHelper {

		#region Properties

		private Guid _guid = Guid.NewGuid();

		private List<ChangeItem> _changesList = new List<ChangeItem>();
		private IChangesListener listener = null;

		#endregion

		#region Constructor

		/// <summary>
		/// The helper subscribes at once, so it records only changes raised after it is
		/// constructed.
		/// </summary>
		public ChangesListenerHelper(BusinessCore core, IChangesListener listener) {
			this.listener = listener;
			core.AfterChangeObject += new ISObjectBase.AfterSaveHandler(core_AfterChangeObject);
		} 

		#endregion

		#region Methods

		private void core_AfterChangeObject(int key, EnumSaveState actionState, Type type, int? parentID) {
			var onlyDependTypes = listener.GetDependTypes();
			// Types are matched by simple Name, so a type with the same name from another
			// namespace also counts. If the listener reports two depend types with that name,
			// SingleOrDefault throws.
			Type curDependType = onlyDependTypes.SingleOrDefault(t => t.Name == type.Name);
			if (curDependType != null) {
				_changesList.Add(new ChangeItem { Key = key, ActionState = actionState, Type = type, ParentID = parentID });

			}
		}

		public void ApplyChanges() {
			// The listener receives this same list instance, which is cleared right after, so a
			// listener must copy anything it wants to keep.
			if (_changesList.Count > 0)	listener.ApplyChanges(_changesList);

			if (_changesList.Count > 0) _changesList.Clear();
		} 

		#endregion
	}

	#endregion

}
