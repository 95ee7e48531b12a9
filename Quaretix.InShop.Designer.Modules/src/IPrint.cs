using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;


namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Definuje, zda může daný modul podporovat tisk.
  /// </summary>
  public interface IPrint
  {
    /// <summary>
    /// Vrací hodnotu, která značí, zda lze modul tisknout nebo ne. Toto je vstupní bod pro
    /// testování zabudované podpory pro tisk.
    /// </summary>
    bool SupportPrinting { get; }

    /// <summary>
    /// Vrací kolekci možných tiskových šablon.
    /// </summary>
    List<PrinterTemplate> GetPrintTemplates();
    /// <summary>
    /// Vrací typ objektu, který prohlížeč tiskne (, ! není typem pro kolekci, tato je definována v prohlížeči v metodě SetDataBinding !)
    /// 
    /// Vrací, jakého typu je objekt, který daný modul prohlíží, textový prohlížeč je např.
    /// typu System.Collections.String.
    /// </summary>
    Type PrintCollectionType { get; }

    /// <summary>
    /// Returns the settings control for one template, normally one returned by GetPrintTemplates.
    /// </summary>
    UserControl GetPrintSettingsControl(PrinterTemplate selectedTemplate);
    
	}
}
