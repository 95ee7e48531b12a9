/*
 * Holds the small nested types ModuleControl uses for UI state, filtering, preview placement and
 * batch results, plus a static list of CSS property names shared by every instance. Only the batch
 * result type has behaviour: it keeps generated CSS text next to the command result and can write
 * the result, the affected items count and the remarks to an XML file.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Utils.SharedUtils;
using Quaretix.InShop.Dialogs;
using Quaretix.InShop.BussinesLayer;
using Quaretix.InShop.Utils.Codebooks;
using Quaretix.InShop.Utils.Constants;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Utils.ConfigManager.Metadata;
using Quaretix.InShop.Utils.ConfigManager.Metadata.Components;
using Quaretix.InShop.Categories.ControlModule;
using Quaretix.InShop.Utils.Core;
using Quaretix.InShop.Utils.CacheManager;
using System.Xml;
using Quaretix.InShop.Utils.BitmapUtils;
using Quaretix.InShop.Utils.ConfigManager.Metadata.Compilers;
using Quaretix.InShop.LayoutModule.Core.Generators;
using Quaretix.InShop.Utils.ObjectsCopyPaste;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.LayoutModule.Core;
using Quaretix.InShop.LayoutModule.Core.CParser;
using Quaretix.InShop.Utils.CSSParser;
using Quaretix.InShop.Utils.PreviewMsgParser;
using Quaretix.InShop.Utils;
using Quaretix.InShop.Utils.Filters;
using TextBox = System.Windows.Forms.TextBox;
using Quaretix.InShop.Utils.SharedObjects;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public partial class ModuleControl : UserControl, ICssSettingsParentWindow
    {
        /// <summary>
        /// Splitting on ';' gives seven names (width, then margin and padding with their left and
        /// right sides), built once and shared by all instances.
        /// </summary>
        static string[] disabledElementsForCopy = "width;margin;margin-left;margin-right;padding;padding-left;padding-right".Split(';');

        internal enum CssFilterEnum
        {
            all,
            basic,
            changed
        }


        #region Private data

        /// <summary>
        /// Plain holder for the paddings and heights of named panels. Its fields start as the
        /// default Padding and zero.
        /// </summary>
        private class ControlLayoutSetting
        {
            public Padding pnlRightMainPadding;
            public Padding pnlLayoutMainPadding;
            public Padding tabPage1Padding;
            public Padding panelSchemaMainPadding;
            public Padding tpColorsPadding;

            public int pnlLayoutMainHeight;

            public int pnlElementSettingsNameHeight;
        }

        private class BatchCssUpdateResult : BatchUpdateCommandResult
        {
            public string CssText;


            /// <summary>
            /// Result goes to the base constructor and Remarks is taken from source. CssText
            /// carries the CSS text alongside them.
            /// </summary>
            public BatchCssUpdateResult(string cssText, BatchUpdateCommandResult source)
                : base(source.Result)
            {
                this.Remarks = source.Remarks;
                this.CssText = cssText;
            }

            /// <summary>
            /// Saves the result to an XML file
            /// </summary>
            /// <param name="fileName"></param>
            internal void Save(string fileName)
            {
                // Writes a batch-update-result root with result, affected-items and remarks
                // children; CssText is not written. XmlDocument.Save overwrites an existing file.
                XmlDocument doc = new XmlDocument();
                XmlNode root = doc.CreateElement("batch-update-result");
                doc.AppendChild(root);
                XmlNode resultNode = doc.CreateElement("result");
                root.AppendChild(resultNode);
                resultNode.InnerText = this.Result.ToString();

                XmlNode affectedItemsNode = doc.CreateElement("affected-items");
                root.AppendChild(affectedItemsNode);
                affectedItemsNode.InnerText = AffectedItems.ToString();

                affectedItemsNode = doc.CreateElement("remarks");
                root.AppendChild(affectedItemsNode);

                // Each remark is followed by CRLF: ["a","b"] becomes "a\r\nb\r\n", and no remarks
                // give empty text.
                string remarks = string.Empty;
                foreach (string remark in this.Remarks)
                    remarks += remark + "\r\n";

                affectedItemsNode.InnerText = remarks;
                doc.Save(fileName);
            }
        }

        public class ELayoutNotSelected : Exception
        {
            /// <summary>
            /// Carries no message or inner exception; the type alone signals the condition.
            /// </summary>
            public ELayoutNotSelected()
            {
                
            }
        }

        /// <summary>
        /// Posible place for preview panel
        /// </summary>
        public enum PreviewPositionEnum
        {
            Right,
            Bottom
        }

        /// <summary>
        /// Takes one CssXmlElement and returns a bool.
        /// </summary>
        private delegate bool CssXmlElementDelegate(CssXmlElement cssElement);

        #endregion
    }


}
