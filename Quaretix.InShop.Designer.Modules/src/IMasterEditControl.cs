using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Client part of a record editor hosted by an IMasterEditForm. The host hands itself in
	/// through the write-only MasterEditForm and sets the mode through the write-only EditorMode.
	/// </summary>
	public interface IMasterEditControl
	{
    DesignerInfrastructure Infrastructure { get; set; }
    
    /// <summary>
    /// Notifications from the host: the current index, the active language or the default currency
    /// has changed, and the editor should refresh what depends on it.
    /// </summary>
    void IndexChanged();
    void ActiveLanguageChanged();
    
    void DefaultCurrencyChanged();

    /// <summary>
    /// Gets / sets actual item
    /// </summary>
    BaseBusinessObject ActualItem { get; set; }

    /// <summary>
    /// Updates actual item by pressing OK in the master form
    /// </summary>
    /// <returns> Is true if there is not an error in transferring to the DB, otherwise is false</returns>
    bool UpdateObject(bool showMessage, bool checkVersion);

    /// <summary>
    /// Marks the editor's data as changed; IsDataChanged reports that state.
    /// </summary>
    void DataChanged();

    bool IsDataChanged { get; }
    
    UserControl ClientUserControl { get; }
    EditorModes EditorMode { set; }
    IMasterEditForm MasterEditForm { set; }

    void UpdateGUI();

    /// <summary>
    /// Creates new item of the BaseBusinessObject type
    /// </summary>
    /// <returns>Returns created item of the BaseBusinessObject type</returns>
    BaseBusinessObject CreateNewItem();

    void FocusDefaultControl();

    /// <summary>
    /// Text the host can show as the window caption for the current item.
    /// </summary>
    string CurrentWindowText { get; }

    BaseBusinessObject OnActualItemChanging(BaseBusinessObject item);
    /// <summary>
    /// K položce, kterou otevřít do editace, najde její ekvivalent v kolekci načtených položek 
    /// v nadřazené aplikaci a tento refreshne svým daty.
    /// </summary>
    bool RefreshItemInCollection(int index,SortedCollection dataCollection);
    void MasterFormClosing();
    void BeforeMasterFormClosing();
  }
}
