/*
 * Runs the order-number builder on the shop settings control. Buttons append number elements,
 * dragging reorders them, and a per-type editor panel edits the selected element. After each edit,
 * a coloured preview of the whole number is rebuilt. The code indexes
 * orderNumberConstuctor.Elements by lbOrderNumber indices, so it relies on the list box showing
 * the elements in the same order. The enableEvents flag stays off while values are loaded into
 * editors, which keeps DataChangedEvent quiet during that time. The file also forwards change
 * notifications for other shop options, saves on Ctrl+S, and turns temporary product reservation
 * rules into readable grid rows.
 */
namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    using BussinesLayer.Core.Misc;

    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.BusinessLayer.TempProductReservations;
    using Quaretix.InShop.Designer.Codebooks;
    using Quaretix.InShop.Designer.Codebooks.Codebook;
    using Quaretix.InShop.Designer.Codebooks.Codebook.Models;
    using Quaretix.InShop.Designer.Controls;
    using Quaretix.InShop.Designer.Dialogs;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.Interfaces;
    using Quaretix.InShop.Designer.Misc.Forms;
    using Quaretix.InShop.Designer.Modules.ProductsTools;
    using Quaretix.InShop.Designer.Modules.ProductsTools.ProductReservations;
    using Quaretix.InShop.Misc;
    using Quaretix.InShop.Misc.EFBEPariceModels;
    using Quaretix.InShop.Misc.EFBEPariceModels.Models;
    using Quaretix.InShop.Misc.General;
    using Quaretix.InShop.Modules;
    using Quaretix.InShop.Modules.OrderNumber;

    /// <summary>
    /// Designer's form to set the set up of the shop.
    /// </summary>
    public partial class GlobalSetSectionSettings : UserControl, ISettingsInterface, IReportsChanges
    {
        /// <summary>
        /// Handles the MouseMove event of the lbOrderNumber control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void lbOrderNumber_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only while the left button is held. The item under the cursor is
            // stored in draggedIndex before DoDragDrop, which blocks until the drag ends. The
            // payload is just the X coordinate, because the drop handler reads draggedIndex
            // instead of the data.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                this.draggedIndex = this.lbOrderNumber.IndexFromPoint(new Point(e.X, e.Y));                
                this.lbOrderNumber.DoDragDrop(e.X, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Handles the DragOver event of the lbOrderNumber control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void lbOrderNumber_DragOver(object sender, DragEventArgs e)
        {
            // DragEventArgs gives screen coordinates, so they are converted with PointToClient
            // before IndexFromPoint. IndexFromPoint returns -1 over empty space below the items.
            int dropIndex = this.lbOrderNumber.IndexFromPoint(this.lbOrderNumber.PointToClient(new Point(e.X, e.Y)));
            // Hovering over the currently selected item shows the no-drop cursor. Any other item
            // shows the move cursor.
            if (dropIndex == this.lbOrderNumber.SelectedIndex)
                e.Effect = DragDropEffects.None;
            else
                e.Effect = DragDropEffects.Move;

            // Repainting happens only when the hovered item changes. Both the newly hovered and
            // the previously hovered rectangles are invalidated, so the old highlight is cleared
            // and the new one drawn.
            if (dropIndex != this.lastIndex)
            {
                // Both invalidations are guarded, because GetItemRectangle throws for an index of
                // -1.
                if (dropIndex > -1)
                    this.lbOrderNumber.Invalidate(this.lbOrderNumber.GetItemRectangle(dropIndex), false);
                if (this.lastIndex > -1)
                    this.lbOrderNumber.Invalidate(this.lbOrderNumber.GetItemRectangle(this.lastIndex), false);

                // lastIndex remembers the hovered item between DragOver calls, and -1 means none.
                this.lastIndex = dropIndex;
            }
        }

        /// <summary>
        /// Handles the DragDrop event of the lbOrderNumber control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void lbOrderNumber_DragDrop(object sender, DragEventArgs e)
        {
            // This uses the same screen-to-client conversion as DragOver to find the target item.
            int dropIndex = this.lbOrderNumber.IndexFromPoint(this.lbOrderNumber.PointToClient(new Point(e.X, e.Y)));
            // The element moves only when both indices are valid and differ. Example: with
            // [A,B,C], dragging index 0 onto index 2 removes A to give [B,C], then inserts at 2 to
            // give [B,C,A].
            if ((dropIndex >= 0) && (this.draggedIndex >= 0) && (dropIndex != this.draggedIndex))
            {
                // The reference is taken before RemoveAt, because removing shifts later elements
                // down.
                IOrderNumberElement draggedElement = this.orderNumberConstuctor.Elements[this.draggedIndex];
                this.orderNumberConstuctor.Elements.RemoveAt(this.draggedIndex);
                this.orderNumberConstuctor.Elements.Insert(dropIndex, draggedElement);
            }

            // Resetting lastIndex means the next drag does not keep a stale hover index.
            this.lastIndex = -1;
            // dropIndex is passed on even when nothing moved, and it can be -1 if the drop landed
            // outside every item.
            this.ShowElements(dropIndex);
        }

        /// <summary>
        /// Adds the element to order elements.
        /// </summary>
        /// <param name="element">The element.</param>
        private void AddElementToOrderElements(IOrderNumberElement element)
        {
            // New elements always go at the end. The colour is chosen from that position and
            // stored in Tag, so it stays with the element after later reordering or deletion.
            this.orderNumberConstuctor.Elements.Add(element);
            element.Tag = this.GetElementColor(this.orderNumberConstuctor.Elements.Count - 1);
            // The index of the newly added last element is passed to ShowElements.
            this.ShowElements(this.orderNumberConstuctor.Elements.Count - 1);
        }

        /// <summary>
        /// Handles the Click event of the btnUserText control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnUserText_Click(object sender, EventArgs e)
        {
            // Each add button creates a fresh element of its kind with default values and routes
            // it through AddElementToOrderElements, so colouring and list refresh stay the same
            // for every kind.
            OrderNumberUserText userText = new OrderNumberUserText();
            this.AddElementToOrderElements(userText);
        }

        /// <summary>
        /// Handles the Click event of the btnDateTime control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnDateTime_Click(object sender, EventArgs e)
        {
            OrderNumberDateTime dateTime = new OrderNumberDateTime();
            this.AddElementToOrderElements(dateTime);
        }

        /// <summary>
        /// Handles the Click event of the btnCustomerNumber control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCustomerNumber_Click(object sender, EventArgs e)
        {
            OrderNumberCustomerNumber customerNumber = new OrderNumberCustomerNumber();
            this.AddElementToOrderElements(customerNumber);
        }

        /// <summary>
        /// Handles the Click event of the btnOrderNumber control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOrderNumber_Click(object sender, EventArgs e)
        {
            OrderNumberOrderNumber todayNumber = new OrderNumberOrderNumber();
            this.AddElementToOrderElements(todayNumber);
        }

        /// <summary>
        /// Gets the element text.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>Texst for element.</returns>
        private string GetElementText(IOrderNumberElement element)
        {
            // The text is a language-manager caption per element type. User text and date-time
            // elements add a line break and their formatted value in single quotes, while customer
            // and order number elements show only the caption. Unknown types give an empty string.
            switch (element.ElementType)
            {
                case OrderNumberElementType.UserText:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1934) + "\r\n'" + element.Format() + "'";
                case OrderNumberElementType.DateTime:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1935) + "\r\n'" + element.Format() + "'";
                case OrderNumberElementType.CustomerNumber:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1936);
                case OrderNumberElementType.OrderNumber:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1937);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the color of element.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Color of element.</returns>
        private Color GetElementColor(int index)
        {
            // The palette has ten entries, 0 to 9. Indexes above 9 are wrapped with % 9, so 10
            // gives 1 (Linen) and 18 gives 0 (MistyRose). Index 9 itself is not wrapped and
            // reaches the default, LightSeaGreen, and so does any negative index.
            if (index > 9)
                index = index % 9;

            switch (index)
            {
                case 0: return Color.MistyRose;
                case 1: return Color.Linen;
                case 2: return Color.LemonChiffon;
                case 3: return Color.Wheat;
                case 4: return Color.LightGreen;
                case 5: return Color.LightYellow;
                case 6: return Color.LightSkyBlue;
                case 7: return Color.LightCoral;
                case 8: return Color.LightPink;
                default: return Color.LightSeaGreen;
            }
        }

        /// <summary>
        /// Shows the order number preview.
        /// </summary>
        private void ShowOrderNumberPreview()
        {
            // Any exception while building the preview is logged and swallowed, so an odd element
            // cannot break the settings screen.
            try
            {
                // Each element is formatted once and the strings are reused, so the concatenated
                // text and the colour ranges always match.
                List<string> texts = new List<string>();

                for (int c = 0; c <= this.orderNumberConstuctor.Elements.Count - 1; c++)
                    texts.Add(this.orderNumberConstuctor.Elements[c].Format());

                // --fill text
                StringBuilder sbBuilder = new StringBuilder();
                for (int c = 0; c <= texts.Count - 1; c++)
                    sbBuilder.Append(texts[c]);

                // Setting Text raises TextChanged, which reaches OptionsChanged through
                // tbPreview_TextChanged.
                this.tbPreview.Text = sbBuilder.ToString();

                // index is the running start offset of the next segment in the preview text.
                int index = 0;

                // --color text
                for (int c = 0; c <= texts.Count - 1; c++)
                {
                    // Empty segments are skipped and do not move the offset. Example: segments
                    // "AB", "" and "123" give the text "AB123", colouring 0..2 and 2..5.
                    if (texts[c] != null && texts[c].Length > 0)
                    {
                        this.tbPreview.SelectionStart = index;
                        this.tbPreview.SelectionLength = texts[c].Length;
                        // The cast assumes Tag holds a Color, as AddElementToOrderElements sets.
                        // Anything else throws and ends in the catch below.
                        this.tbPreview.SelectionBackColor = (Color)this.orderNumberConstuctor.Elements[c].Tag;
                        index += texts[c].Length;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged; the preview keeps whatever text and colouring were
                // already applied.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the lbOrderNumber control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lbOrderNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete is enabled only while an item is selected.
            this.btnDelete.Enabled = this.lbOrderNumber.Items.Count > 0 && this.lbOrderNumber.SelectedIndex > -1;
            // The editor for the newly selected element is shown. DataChangedEvent is raised
            // afterwards, only when enableEvents is on.
            this.ShowSettingsControl();

            // if changing order number values
            if (this.enableEvents)
                if (this.DataChangedEvent != null) this.DataChangedEvent(sender);
        }

        /// <summary>
        /// Handles the Click event of the btnDelete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // With nothing selected, the click does nothing.
            if (this.lbOrderNumber.SelectedItem == null) return;
            // The list box index is used directly as the index into Elements.
            this.orderNumberConstuctor.Elements.RemoveAt(this.lbOrderNumber.SelectedIndex);
            // After a delete, the first element is passed on, or -1 when the list is now empty.
            this.ShowElements(this.orderNumberConstuctor.Elements.Count == 0 ? -1 : 0);
        }

        /// <summary>
        /// Shows the settings control.
        /// </summary>
        private void ShowSettingsControl()
        {
            // find hidden and hide it
            for (int c = 0; c <= this.pnlSettingsInnerPanel.Controls.Count - 1; c++)
                this.pnlSettingsInnerPanel.Controls[c].Visible = false;
            
            // All editors were hidden above, so with no selection the panel stays empty.
            if (this.lbOrderNumber.SelectedItem == null) 
                return;

            // The cache of editors is created lazily on first use and is keyed by element type.
            if (this.orderNumberSettingsControls == null) 
                this.orderNumberSettingsControls = new Hashtable();
            
            // The selected list index picks the element whose values are loaded into the editor.
            IOrderNumberElement element = this.orderNumberConstuctor.Elements[this.lbOrderNumber.SelectedIndex];

            // if control for the type is not created
            if (!this.orderNumberSettingsControls.ContainsKey(element.ElementType))
            {
                // The first time an element type is selected, its editor is created, docked, added
                // hidden, subscribed and cached. After that, every element of that type reuses the
                // same editor instance.
                switch (element.ElementType)
                {
                    case OrderNumberElementType.UserText:

                        OrderNumberUserTextSettings userTextSettings = new OrderNumberUserTextSettings();
                        userTextSettings.Infrastructure = InstanceInfo.Infrastructure;
                        userTextSettings.Dock = DockStyle.Fill;
                        this.pnlSettingsInnerPanel.Controls.Add(userTextSettings);
                        // The editor is added hidden and made visible only after its values are
                        // loaded below.
                        userTextSettings.Visible = false;
                        // The subscription is made once per editor, since each type's editor is
                        // created once, so frm_DataChanged fires once per change.
                        userTextSettings.DataChanged += this.frm_DataChanged;
                        this.orderNumberSettingsControls.Add(OrderNumberElementType.UserText, userTextSettings);
                        break;

                    case OrderNumberElementType.DateTime:

                        OrderNumberDateTimeSettings dateTimeSettings = new OrderNumberDateTimeSettings();
                        dateTimeSettings.Infrastructure = InstanceInfo.Infrastructure;
                        dateTimeSettings.Dock = DockStyle.Fill;
                        this.pnlSettingsInnerPanel.Controls.Add(dateTimeSettings);
                        dateTimeSettings.Visible = false;
                        dateTimeSettings.DataChanged += this.frm_DataChanged;
                        this.orderNumberSettingsControls.Add(OrderNumberElementType.DateTime, dateTimeSettings);
                        break;

                    case OrderNumberElementType.CustomerNumber:

                        OrderNumberCustomerNumberSettings customerNumberSettings = new OrderNumberCustomerNumberSettings();
                        customerNumberSettings.Infrastructure = InstanceInfo.Infrastructure;
                        customerNumberSettings.Dock = DockStyle.Fill;
                        this.pnlSettingsInnerPanel.Controls.Add(customerNumberSettings);
                        customerNumberSettings.Visible = false;
                        customerNumberSettings.DataChanged += this.frm_DataChanged;
                        this.orderNumberSettingsControls.Add(OrderNumberElementType.CustomerNumber, customerNumberSettings);

                        break;

                    case OrderNumberElementType.OrderNumber:

                        OrderNumberOrderNumberSettings orderNumberSettings = new OrderNumberOrderNumberSettings();
                        orderNumberSettings.Infrastructure = InstanceInfo.Infrastructure;
                        orderNumberSettings.Dock = DockStyle.Fill;
                        this.pnlSettingsInnerPanel.Controls.Add(orderNumberSettings);
                        orderNumberSettings.Visible = false;
                        orderNumberSettings.DataChanged += this.frm_DataChanged;
                        this.orderNumberSettingsControls.Add(OrderNumberElementType.OrderNumber, orderNumberSettings);
                        break;
                    // Other element types get no editor. The Hashtable lookup below then returns
                    // null and nothing is shown.
                    default:
                        break;
                }
            }

            // find and show
            OrderNumberBaseSettings orderNumberBaseSettings = (OrderNumberBaseSettings)this.orderNumberSettingsControls[element.ElementType];

            // A null editor is skipped, leaving the panel empty for that type.
            if (orderNumberBaseSettings != null)
            {
                // enableEvents is switched off while element values are pushed into the editor, so
                // this loading is not reported through DataChangedEvent by this control's gated
                // handlers.
                this.enableEvents = false;

                switch (element.ElementType)
                {
                    case OrderNumberElementType.UserText:
                        ((OrderNumberUserTextSettings)orderNumberBaseSettings).UserText = ((OrderNumberUserText)element).Text;
                        break;
                    case OrderNumberElementType.DateTime:
                        ((OrderNumberDateTimeSettings)orderNumberBaseSettings).DateFormat = ((OrderNumberDateTime)element).DateFormat;
                        break;
                    case OrderNumberElementType.CustomerNumber:
                        ((OrderNumberCustomerNumberSettings)orderNumberBaseSettings).Format = ((OrderNumberCustomerNumber)element).ValueFormat;
                        break;
                    case OrderNumberElementType.OrderNumber:
                        // The order number editor also has its own DisabledEvents flag set while
                        // its properties are assigned one by one. The finally block restores the
                        // flag even if an assignment throws.
                        orderNumberBaseSettings.DisabledEvents = true;
                        try
                        {
                            ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).Format = ((OrderNumberOrderNumber)element).ValueFormat;
                            ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).OrderNumberType = ((OrderNumberOrderNumber)element).OrderNumberType;
                            ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).NumericArrayType = ((OrderNumberOrderNumber)element).NumericArrayType;
                            ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).OwnDateDay = ((OrderNumberOrderNumber)element).OwnDateDay;
                            ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).OwnDateMonth = ((OrderNumberOrderNumber)element).OwnDateMonth;
                            // The NumericArrayType option is disabled for the Daily and OwnDateDay
                            // types and enabled for every other type.
                            if (((OrderNumberOrderNumber)element).OrderNumberType == OrderNumberType.Daily || ((OrderNumberOrderNumber)element).OrderNumberType == OrderNumberType.OwnDateDay)
                            {
                                ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).NumericArrayTypeEnabled = false;
                            }
                            else
                            {
                                ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).NumericArrayTypeEnabled = true;
                            }
                        }
                        finally
                        {
                            orderNumberBaseSettings.DisabledEvents = false;
                        }
                        break;
                    default:
                        break;
                }
                
                // The editor is made visible only after it holds the selected element's values.
                orderNumberBaseSettings.Visible = true;
                // Events are re-enabled once the editor is filled and shown.
                this.enableEvents = true;
            }
        }

        /// <summary>
        /// Handles control's DataChanged event
        /// </summary>
        /// <param name="sender">Sender</param>
        private void frm_DataChanged(object sender)
        {
            // The changing editor is tied to the selected element. Editors are shown only while
            // something is selected, so SelectedIndex is expected to be valid here.
            IOrderNumberElement element = this.orderNumberConstuctor.Elements[this.lbOrderNumber.SelectedIndex];
            // The editor is found through the same type-keyed cache that ShowSettingsControl
            // fills.
            OrderNumberBaseSettings orderNumberBaseSettings = (OrderNumberBaseSettings)this.orderNumberSettingsControls[element.ElementType];

            if (orderNumberBaseSettings != null)
            {
                // Values are copied from the editor back into the element, which reverses the
                // loading done in ShowSettingsControl.
                switch (element.ElementType)
                {
                    case OrderNumberElementType.UserText:
                        ((OrderNumberUserText)element).Text = ((OrderNumberUserTextSettings)orderNumberBaseSettings).UserText;
                        break;
                    case OrderNumberElementType.DateTime:
                        ((OrderNumberDateTime)element).DateFormat = ((OrderNumberDateTimeSettings)orderNumberBaseSettings).DateFormat;
                        break;
                    case OrderNumberElementType.CustomerNumber:
                        ((OrderNumberCustomerNumber)element).ValueFormat = ((OrderNumberCustomerNumberSettings)orderNumberBaseSettings).Format;
                        break;
                    case OrderNumberElementType.OrderNumber:
                        ((OrderNumberOrderNumber)element).ValueFormat = ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).Format;
                        ((OrderNumberOrderNumber)element).OrderNumberType = ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).OrderNumberType;
                        ((OrderNumberOrderNumber)element).NumericArrayType = ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).NumericArrayType;
                        ((OrderNumberOrderNumber)element).OwnDateDay = ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).OwnDateDay;
                        ((OrderNumberOrderNumber)element).OwnDateMonth = ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).OwnDateMonth;
                        // The Daily/OwnDateDay rule is re-applied on every change, so switching
                        // the type in the editor updates whether NumericArrayType can be edited.
                        if (((OrderNumberOrderNumber)element).OrderNumberType == OrderNumberType.Daily || ((OrderNumberOrderNumber)element).OrderNumberType == OrderNumberType.OwnDateDay)
                        {
                            ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).NumericArrayTypeEnabled = false;
                        }
                        else
                        {
                            ((OrderNumberOrderNumberSettings)orderNumberBaseSettings).NumericArrayTypeEnabled = true;
                        }
                        // Other element types need nothing more after their values are copied.
                        break;
                    default:
                        break;
                }
            }

            // The preview is rebuilt from all elements so the edited value and its colour show at
            // once.
            this.ShowOrderNumberPreview();

            // Only the selected item's rectangle is invalidated so it repaints with the changed
            // element. The whole list is invalidated if nothing is selected.
            if (this.lbOrderNumber.SelectedItem != null)
                this.lbOrderNumber.Invalidate(this.lbOrderNumber.GetItemRectangle(this.lbOrderNumber.SelectedIndex));
            else
                this.lbOrderNumber.Invalidate();
        }

        /// <summary>
        /// User entered keys within the GlobalSetSettings.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">KeyEventArgs</param>
        private void GloSeSettings_KeyDown(object sender, KeyEventArgs e)
        {
            // Exceptions from saving are logged instead of escaping the key handler.
            try
            {
                // Save - Ctrl+S
                if ((e.Control) && (e.KeyCode.Equals(Keys.S)))
                {
                    // In read-only mode Ctrl+S is ignored and nothing is saved.
                    if (this.ReadOnly)
                        return;

                    ((ISettingsInterface)this).SaveSettings();
                    // SaveTextEvent is raised only after SaveSettings returns without throwing.
                    if (this.SaveTextEvent != null) this.SaveTextEvent(sender);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Like the handlers below, this only forwards to OptionsChanged, which handles change
        /// reporting for these option controls.
        /// </summary>
        private void tbDefaultCountry_TextChanged(object sender, EventArgs e)
        {
            // inform modul, that some data were changed
            this.OptionsChanged(sender, e);
        }

        private void chbIndividualPrice_CheckedChanged(object sender, EventArgs e)
        {
            // inform modul, that some data were changed
            this.OptionsChanged(sender, e);
        }

        private void chbPriceGroup_CheckedChanged(object sender, EventArgs e)
        {
            // inform modul, that some data were changed
            this.OptionsChanged(sender, e);
        }

        private void cbDiscountWay_SelectedIndexChanged(object sender, EventArgs e)
        {
            // inform modul, that some data were changed
            this.OptionsChanged(sender, e);
        }

        private void cbSpDiscountWay_SelectedIndexChanged(object sender, EventArgs e)
        {
            // inform modul, that some data were changed
            this.OptionsChanged(sender, e);
        }

        /// <summary>
        /// Handles the TextChanged event of the tbPreview control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tbPreview_TextChanged(object sender, EventArgs e)
        {
            // inform modul, that some data were changed
            this.OptionsChanged(sender, e);
        }

        /// <summary>
        /// This is the same forwarding pattern as the other option handlers.
        /// </summary>
        private void chbPreOrderNotInStore_CheckedChanged(object sender, EventArgs e)
        {
            // inform modul, that some data were changed
            this.OptionsChanged(sender, e);
        }

        /// <summary>
        /// This forwards to OptionsChanged like the option handlers above.
        /// </summary>
        private void chbPreOrderPreparing_CheckedChanged(object sender, EventArgs e)
        {
            this.OptionsChanged(sender, e);
        }

        /// <summary>
        /// This forwards to OptionsChanged like the option handlers above.
        /// </summary>
        private void chbPaymentFreeByDelivery_CheckedChanged(object sender, EventArgs e)
        {
            this.OptionsChanged(sender, e);
        }

        private void chbAmountPricesEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The amount-limit, discount-application and better-price controls and their labels
            // are usable only while amount prices are enabled.
            bool enabled = chbAmountPricesEnabled.Checked;
            cbAmountLimit.Enabled = enabled;
            cbAplyDiscountOnAmountPrices.Enabled = enabled;
            lAmountLimit.Enabled = enabled;
            lAplyDiscountOnAmountPrices.Enabled = enabled;
            chkAlwaysUseBetterAmountPrice.Enabled = enabled;
            // The enabled states are always updated, but the change is reported only while
            // enableEvents is on, so loading values does not mark the settings as modified.
            if (this.enableEvents)
            {
                // dataChanged records that there are unsaved edits, and DataChangedEvent notifies
                // the subscriber.
                this.dataChanged = true;
                if (this.DataChangedEvent != null) this.DataChangedEvent(sender);
            }
        }

        private void cbAplyDiscountOnAmountPrices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This uses the same gated change reporting as the amount-prices checkbox.
            if (this.enableEvents)
            {
                this.dataChanged = true;
                if (this.DataChangedEvent != null) this.DataChangedEvent(sender);
            }
        }

        private void cbAmountLimit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This uses the same gated change reporting as the amount-prices checkbox.
            if (this.enableEvents)
            {
                this.dataChanged = true;
                if (this.DataChangedEvent != null) this.DataChangedEvent(sender);
            }
        }

        #region ProductValidityTime
        private void showTempProductReservationsSettings()
        {
            // The reservation settings come from the business core, and the object is enumerable
            // as a list of individual rules.
            TempProductReservationsSettings validitySettings = InstanceInfo.Infrastructure.BusinessCore.TempProductReservationsSettings;

            // The master checkbox reflects the Enabled flag of the whole settings object.
            this.chkReservationsEnabled.Checked = validitySettings.Enabled;

            // The grid is cleared first so repeated calls do not duplicate rows.
            this.dgProductReservations.Rows.Clear();

            try
            {
                // One row is added per rule, in the order the settings object enumerates them.
                foreach (TempProductReservationsSetting s in validitySettings)
                {
                    object[] rowObj = this.getDataGridViewRowForReservationSetting(s);
                    // Rows.Add returns the index of the new row, which is used to fetch the row
                    // and tag it.
                    int rowIndex = this.dgProductReservations.Rows.Add(rowObj);
                    DataGridViewRow row = this.dgProductReservations.Rows[rowIndex];
                    
                    // The rule object is kept in Tag so the edit click can retrieve it from the
                    // row.
                    row.Tag = s;                    
                }
            }
            finally
            {                
            }
        }

        private object[] getDataGridViewRowForReservationSetting(TempProductReservationsSetting setting)
        {
            // There are five cells, matching the grid columns. The last cell holds the "..." text
            // that dgProductReservations_CellContentClick reacts to as column 4.
            object[] rowObj = new object[5];

            rowObj[0] = setting.Enabled;

            // The customer restriction is shown as text, with a general text when there is no
            // restriction.
            rowObj[1] = this.getForCustomerLabel(setting.ForCustomersOnly, setting.ForAccountGroupsOnly);

            // The product conditions are shown as text, joined with " & ".
            rowObj[2] = this.getForProductsLabel(setting.ForProducts);

            string st = this.getIntervalTypeDesc(setting.IntervalType);
            // The count is joined to the type text with no separator, then a space and the unit
            // text follow. For example, IntervalsCount 3 with HOUR gives "3" + text for
            // "TimeIntervalType.HOUR" + " " + text for "TimeInterval.HOUR".
            rowObj[3] = setting.IntervalsCount + this.getText("TimeIntervalType." + setting.IntervalType.ToString()) + " " + st;

            rowObj[4] = "...";

            return rowObj;
        }
        #endregion

        #region ProductReservationsFilter
        private string getIntervalTypeDesc(EnumTimeInterval intervalType)
        {
            // Only MINUTE, HOUR and DAY have a unit text. Any other interval type gives an empty
            // string.
            switch (intervalType)
            {
                case EnumTimeInterval.MINUTE:
                    return this.getText("TimeInterval.MINUTE", "minut");
                case EnumTimeInterval.HOUR:
                    return this.getText("TimeInterval.HOUR", "hodin");
                case EnumTimeInterval.DAY:
                    return this.getText("TimeInterval.DAY", "dnů");
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region ConditionValidators
        private string getForCustomerLabel(EnumAccountType? customerType, List<AccountGroup> groups)
        {
            // With no customer type and no groups, the all-customers text is returned.
            if (!customerType.HasValue && (groups == null || groups.Count == 0))
                return this.getText("ForAllCustomers", "pro všechny");
            else
            {
                string txt = string.Empty;
                if (customerType.HasValue)
                {
                    // The customer type text is looked up by a key built from the enum name.
                    txt = this.getText("ForCustomerType-" + customerType.Value.ToString());
                }

                if (groups != null && groups.Count > 0)
                {
                    // Group names are listed with a comma. Example: a customer type plus groups A
                    // and B gives "<type text> & A, B", and groups alone give "A, B".
                    List<string> names = groups.ConvertAll(item => item.Name);
                    // " & " is added only when a type text precedes the names.
                    if (!string.IsNullOrEmpty(txt))
                        txt += " & ";
                    txt += string.Join(", ", names);
                }

                return txt;
            }
        }

        private string getForProductsLabel(List<ProductCondition> conditions)
        {
            // A null or empty list means the rule applies to all products.
            if (conditions == null || conditions.Count == 0)
                return this.getText("ForAllProducts", "na všechno zboží");
            else
            {
                List<string> list = new List<string>();
                foreach (ProductCondition c in conditions)
                {
                    // Each condition is labelled separately.
                    string s = this.getForProductsLabel(c);
                    list.Add(s);
                }

                // Labels are joined with " & ". A condition of unknown kind gives an empty label,
                // which still takes its place in the join.
                return string.Join(" & ", list);
            }
        }

        private string getForProductsLabel(ProductCondition condition)
        {
            // The condition kind is matched by runtime type, checked in this order, and the first
            // match wins. Anything unmatched gives an empty string.
            if (condition is ProductSignCondition)
            {
                // The sign is stored as a string and converted to a flag name before being put
                // into the localized pattern.
                string signName = getSignName((condition as ProductSignCondition).SignName);
                return string.Format(this.getText("ForProductsWithSign", "s příznakem {0}"), signName);
            }
            else if (condition is ManufacturerProductCondition)
            {
                return this.getForProductsWithManufacturersLabel(condition as ManufacturerProductCondition);
            }
            else if (condition is AmountInStoreProductCondition)
            {
                return this.getForProductsWithAmountLabel(condition as AmountInStoreProductCondition);
            }
            else if (condition is ActionDiscountProductCondition)
            {
                return this.getForProductsWithDiscountLabel(condition as ActionDiscountProductCondition);
            }
            else
                return string.Empty;
        }

        private string getFlagName(ProductFlag flag)
        {
            // Flags not covered by the switch keep their enum name as the label.
            string f = flag.ToString();
            switch (flag)
            {
                case ProductFlag.Flag1:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(670);
                    break;
                case ProductFlag.Flag2:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(672);
                    break;
                case ProductFlag.Flag3:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(671);
                    break;
                case ProductFlag.Flag4:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(673);
                    break;
                case ProductFlag.Flag5:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(674);
                    break;
                case ProductFlag.Flag6:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(675);
                    break;
                case ProductFlag.Flag7:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(676);
                    break;
                case ProductFlag.Flag8:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(677);
                    break;
                case ProductFlag.ownsign1:
                case ProductFlag.ownsign2:
                case ProductFlag.ownsign3:
                case ProductFlag.ownsign4:
                case ProductFlag.ownsign5:
                case ProductFlag.ownsign6:
                case ProductFlag.ownsign7:
                case ProductFlag.ownsign8:
                case ProductFlag.ownsign9:
                case ProductFlag.ownsign10:
                    {
                        string snum = flag.ToString();
                        // Substring(7) strips the seven-letter "ownsign" prefix, so ownsign3 gives
                        // "3" and ownsign10 gives "10".
                        snum = snum.Substring(7);
                        // The suffix pattern is filled with the sign number. It is only appended
                        // when a configured name exists.
                        string suffix = string.Format(this.getText("ownsignsuffix"), snum);
                        f = string.Empty;
                        // The custom name is read from the OWNFIELD section under a key such as
                        // "nproductsigns_3".
                        if (InstanceInfo.Infrastructure.SQLConfig.ValueExists("OWNFIELD", "nproductsigns_" + snum))
                        {
                            f = InstanceInfo.Infrastructure.SQLConfig.ReadString("OWNFIELD", "nproductsigns_" + snum);
                            // The suffix is added only to a non-empty configured name. An empty
                            // name falls through to the generic text below.
                            if (!string.IsNullOrEmpty(f))
                                f += suffix;
                        }

                        if (string.IsNullOrEmpty(f))
                        {
                            // "#1" in the language mask is turned into a format slot, so
                            // string.Format puts the sign number there. For ownsign3 that gives
                            // "#3".
                            string mask = InstanceInfo.Infrastructure.LanguageManager.GetString(734).Replace("#1", "#{0}");
                            f = string.Format(mask, snum);
                        }

                        break;
                    }
                case ProductFlag.AuthorSearch:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(930);
                    break;
                case ProductFlag.AccessoryProduct:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(3761);
                    break;
                case ProductFlag.BestSellingProduct:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(3896);
                    break;
                case ProductFlag.CrossSellingProduct:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(3897);
                    break;
                case ProductFlag.CrossSellingToAccessoryProduct:
                    f = InstanceInfo.Infrastructure.LanguageManager.GetString(3898);
                    break;
            }

            return f;
        }

        private string getSignName(string sign)
        {
            // The stored sign string is converted to the enum and then named with the same rules
            // as getFlagName.
            ProductFlag flag = StaticFunctions.ConvertTo<ProductFlag>(sign);
            return this.getFlagName(flag);
        }

        private string getForProductsWithManufacturersLabel(ManufacturerProductCondition condition)
        {
            List<Manufacturer> manufacturers = new List<Manufacturer>();
            // Each manufacturer code is looked up. Codes with no match are silently left out of
            // the label.
            foreach (string mac in condition.Manufacturers)
            {
                Manufacturer man = InstanceInfo.Infrastructure.BusinessCore.GetManufacturer(mac);
                if (man != null)
                    manufacturers.Add(man);
            }
            // With no matches the label is the prefix text followed only by a space.
            List<string> names = manufacturers.ConvertAll(item => item.Name);
            string ret = this.getText("ForProductsWithManufacturers", "jen výrobce:") + " " + string.Join(", ", names);
            return ret;
        }

        private string getForProductsWithAmountLabel(AmountInStoreProductCondition condition)
        {
            // With a limit, the limit value is placed in the pattern. Without one, the plain
            // in-stock text is used.
            if (condition.AmountLimit.HasValue)
                return string.Format(this.getText("ForProductsWithAmountLower", "skladem < {0}"), condition.AmountLimit.Value);
            else
                return this.getText("ForProductsInStore", "skladem");
        }

        private string getForProductsWithDiscountLabel(ActionDiscountProductCondition condition)
        {
            // The text is built in steps: the generic discount text, then the time-limited text,
            // then, if a maximum validity exists, a pattern with the validity placed in it.
            string txt = this.getText("ForProductsWithActionDiscount", "s akční slevou");
            if (condition.OnlyLimitedByTime)
            {
                txt = this.getText("ForProductsWithLimitedActionDiscount", "s časově omezenou akční slevou");
                if (condition.MaxValidity.HasValue)
                {
                    string val = this.getValidityString(condition.MaxValidity.Value);
                    txt = string.Format(this.getText("ForProductsWithActionDiscountIn", "s akční slevou do {0}"), val);
                }
            }

            // The minimum discount is appended in every branch. f0 prints no decimals, so 12.4
            // shows as "12".
            if (condition.MinDiscount.HasValue)
                txt += string.Format(" od {0:f0} %", condition.MinDiscount.Value);

            return txt;
        }

        private string getValidityString(TimeSpan validity)
        {
            // A whole number of days is used only when the hours part is zero. For example, 2 days
            // gives "2 dnů", while 36 hours has Hours 12 and falls through to the hours branch as
            // "36 hodin".
            if (validity.TotalDays >= 1 && validity.Hours == 0)
            {
                int x = (int)Math.Round(validity.TotalDays);
                if (x == 1)
                    return string.Format("{0} dne", x);
                else
                    return string.Format("{0} dnů", x);
            }
            else if (validity.TotalHours >= 1 && validity.Minutes == 0)
            {
                // A whole number of hours is used when the minutes part is zero. For example, 90
                // minutes has Minutes 30 and falls through to the minutes branch.
                int x = (int)Math.Round(validity.TotalHours);
                if (x == 1)
                    return string.Format("{0} hodiny", x);
                else
                    return string.Format("{0} hodin", x);
            }

            {
                // All remaining spans are shown in rounded minutes, so 90 minutes gives "90 minut"
                // and 20 seconds rounds to "0 minut".
                int x = (int)Math.Round(validity.TotalMinutes);
                if (x == 1)
                    return string.Format("{0} minuty", x);
                else
                    return string.Format("{0} minut", x);
            }            
        }
        #endregion

        #region ValidityConditions
        private void dgProductReservations_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only column 4, the "..." cell, opens the editor.
            if (e.ColumnIndex == 4)
            {
                // Clicks on the header row arrive with RowIndex -1 and are ignored.
                if (e.RowIndex >= 0)
                {
                    // Rows without a rule in Tag are ignored.
                    if (this.dgProductReservations.Rows[e.RowIndex].Tag is TempProductReservationsSetting)
                    {
                        TempProductReservationsSetting setting = this.dgProductReservations.Rows[e.RowIndex].Tag as TempProductReservationsSetting;
                        // The row index and the tagged rule are passed on so the edit can refresh
                        // that row.
                        this.editReservationsSetting(e.RowIndex, setting);
                    }
                }
            }
        }
        #endregion
    }
}
