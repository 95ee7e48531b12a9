/*
 * Declares the host form around an editing user control. It holds the shown client control, the
 * data collection being edited and a codebook object. It shows info, warning and error messages,
 * with warnings and errors tagged by a category string. It raises events when an object is
 * updated, added or synced.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// These two delegates share a signature but are distinct types, so a handler instance of one
  /// cannot be attached to the other event.
  /// </summary>
  public delegate void ObjectUpdatedDelegate(BaseBusinessObject bbo);
  public delegate void ObjectAddedDelegate(BaseBusinessObject bbo);

	public interface IMasterEditForm
	{
    string HeaderText { get; set; }
    IButtonControl AcceptButton { get; set;} // property getter potřeba při uzavření dialogu
    IButtonControl OKButton { get; }

    string TaskBarTextFormat { get; }

    SortedCollection DataCollection { get; set; }
	  
    UserControl ClientUserControl { get; set; }

    object objCodebook { get; }

    bool AddingByTemplate { get; set; } 
    
    void ShowInfo(string text);
    void ShowWarning(string text, string buttonText, string key, string category);
    void ShowStrongWarning(string text, string buttonText, string key, string category);
    void ShowError(string text, string buttonText, string key, string category);
    void ClearWarnings(string category);
    event LinkClickedEventHandler WarningLinkClick;
    event ObjectUpdatedDelegate ObjectUpdatedEvent;
    event ObjectAddedDelegate ObjectAddedEvent;
    event EventHandler<DataSyncEventArgs> OnDataSync;

    void RefreshActualItem();

    void RefreshCodebookGrid();

    void Save();

    void DataChanged();

    void DataUnchanged();

    void AddRegisteredCollection(BasicCollection collection);

    void RemoveRegisteredCollection(BasicCollection collection);

    void EnableCancel();

    void DisableCancel();

    void HideWarnings();
	}
}
