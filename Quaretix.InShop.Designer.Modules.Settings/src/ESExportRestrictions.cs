/*
 * Shows which fields of four XML exchange definitions are disabled, as a checkbox tree, and turns
 * the choices to and from a string of alternating key and value parts joined by "&". A caller
 * hands a saved string to UpdateGuiData, which parses it into the shared Hashtable and then
 * rebuilds each root node from its XML file. Each field node's Checked state is read from that
 * table. User clicks then update the table through AfterCheck, and GettSetting writes it back out
 * as a string. UpdateGui localizes the captions and themes the form, apart from the tree's four
 * root labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.Designer.Controls;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Modules.General;
using Quaretix.InShop.Designer.Modules.General;
using Quaretix.InShop.Designer.Modules.General.Xml;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Models;
using Quaretix.InShop.Nepixels;
using Quaretix.InShop.UIReference;
using Quaretix.InShop.Xml;
using Quaretix.InShop.Designer.Modules.Settings;

namespace Quaretix.InShop.Designer.Modules.Settings
{
    /// <summary>
    /// Closing with OK or Cancel is handled by the DialogResult values set on the buttons in
    /// InitializeComponent.
    /// </summary>
    public class ESExportRestrictions : Form
    {
        Hashtable table = new Hashtable();

        private void ESExportRestrictions_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void ESExportRestrictions_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void btnOk_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Win32 tree-view message values: TVM_SETITEM works out to 0x1100 + 63 = 0x113F.
        /// </summary>
        public const int TV_FIRST = 0x1100;
        public const int TVM_SETITEM = (TV_FIRST + 63);
        /// <summary>
        /// TVIF_STATE tells the control to read only state and stateMask. TVIS_STATEIMAGEMASK
        /// covers the bits that hold the state image index, which is where the checkbox image
        /// lives.
        /// </summary>
        public const int TVIF_STATE = 0x0008;
        public const int TVIS_STATEIMAGEMASK = 0xF000;


        
        /// <summary>
        /// Mirrors the native TVITEM layout, so field order and types must stay as they are for
        /// marshaling. C# structs default to sequential layout.
        /// </summary>
        public struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        /// <summary>
        /// Sends a message to the native control and waits for it to be handled before returning.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Until UpdateGui runs, the buttons, header and caption keep the fixed texts set in
        /// InitializeComponent.
        /// </summary>
        public ESExportRestrictions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Zajistuje update obrazovky
        /// slouzi k prekladu textu na komponentach
        /// </summary>
        public void UpdateGui()
        {
            // Gui
            btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)Resources.STR_CANCEL);
            btnOk.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)Resources.STR_OK);

            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)Resources.STR_CAPTION_EX_RESTRICTIONS);
            tpHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)Resources.STR_CAPTION_EX_RESTRICTIONS);
            tpDesc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)Resources.STR_EX_RESTRICTIONS_DESC);

            btnReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)Resources.STR_RESET_SETTINGS);

            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// Returns the same instance it receives, unchanged. UpdateNode runs it between loading the
        /// file and building the tree.
        /// </summary>
        private XmlDocument UpdateXmlDoc(XmlDocument document)
        {
            XmlDocument doc = document;
            return doc;
        }

        private void FillDisableColumns(string value)
        {
            // The old entries are cleared before parsing, because the parser only adds or
            // overwrites entries.
            table.Clear();

            this.LoadSetting(value);
        }
        

		private void UpdateTreeNode(TreeNode rootNode, XmlNode document, int depth)
		{
                foreach (XmlNode node in document.ChildNodes)
                {
                    // Elements with ImportEnabled set to false, and all their descendants, are
                    // left out of the tree.
                    bool exportEnabled = (bool)StaticFunctions.GetAttributeValue(node, "ImportEnabled", typeof(bool), true);
                    if (exportEnabled)
                    {
					// Top-level elements and leaf elements each get their own tree node. Deeper
					// elements that have children get none: their children are attached to the
					// current node, so nested groups appear flattened under the file's node.
					if ((depth < 1) || (node.ChildNodes.Count == 0))
					{
						// A TextID above zero picks a localized name. Otherwise the TreeName
						// attribute is used, falling back to the element name.
						int textId = (int)StaticFunctions.GetAttributeValue(node, "TextID", typeof(int), 0);

						TreeNode reservationNode = new TreeNode();
						if (textId > 0)
							reservationNode.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(textId);
						else
							reservationNode.Text = StaticFunctions.GetAttributeValue(node, "TreeName", node.Name);

						// Only nodes below the file level get a Tag and a checkbox value. A field
						// with no entry in the table counts as enabled, so the table only needs to
						// hold fields that are turned off.
						if (depth > 0)
						{
							reservationNode.Text += " (" + node.Name + ")";
							// The key is whatever XmlUtils.GetElementPath returns, with the
							// attribute suffix added below.
							string path = XmlUtils.GetElementPath(node as XmlElement);
							// The string kept in Tag is the key for this field in the table;
							// lookups and stores lowercase it so they match regardless of case in
							// the file.
							path = path + "/@ImportEnabled";

							// The stored boolean is used as is, so an entry holding true leaves
							// the box checked.
							if (this.table.Contains(path.ToLower()))
								reservationNode.Checked = (bool)table[path.ToLower()];
							else
								reservationNode.Checked = true;
							reservationNode.Tag = path;
						}
						else
							reservationNode.Text += " [" + StaticFunctions.GetAttributeValue(node, "ImportFile", node.Name + ".txt") + "]";

						rootNode.Nodes.Add(reservationNode);

						// Recursing with depth + 1 means this node's children are checked against
						// the depth rule one level deeper.
						UpdateTreeNode(reservationNode, node, depth + 1);
					}
					else
					{
						// The depth still rises even though the parent node stays the same.
						// Flattened children therefore still count as depth > 0 and get a key.
						UpdateTreeNode(rootNode, node, depth + 1);
					}
				}
			}
		}

        /// <summary>
        /// Clearing the state image removes the checkbox image, so only third-level nodes (the
        /// individual fields) show a checkbox. Since SendMessage is synchronous, the buffer can be
        /// freed right after the call.
        /// </summary>
        private void ReDrawNode(TreeNode node)
        {
            TVITEM tvi = new TVITEM();
            tvi.hItem = node.Handle;
            tvi.mask = TVIF_STATE;
            tvi.stateMask = TVIS_STATEIMAGEMASK;
            // A state of 0 under the image mask sets the state image index to zero, which shows no
            // image.
            tvi.state = 0;

            // The message takes a pointer, so the struct is copied into unmanaged memory. The
            // buffer is fresh, so there is no old content for StructureToPtr to release.
            IntPtr ptrItem = Marshal.AllocHGlobal(Marshal.SizeOf(tvi));
            Marshal.StructureToPtr(tvi, ptrItem, false);

            // node.Handle needs the node to belong to a created tree, which holds for nodes passed
            // in by DrawNode.
            SendMessage(node.TreeView.Handle, TVM_SETITEM, IntPtr.Zero, ptrItem);
            Marshal.FreeHGlobal(ptrItem);
        }

        /// <summary>
        /// True when the node has a grandparent, meaning it is a field under a file node under one
        /// of the four designer roots.
        /// </summary>
        private bool Is3LevelNode(TreeNode node)
        {
            return node.Parent?.Parent != null;
        }

        
        /// <summary>
        /// Runs for every node drawn, because the tree is owner-drawn, so non-field nodes lose
        /// their checkbox again on each repaint.
        /// </summary>
        private void tvColumns_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
                if (!Is3LevelNode(e.Node))
                {
                    ReDrawNode(e.Node);
                }
                // Default drawing then paints the node with its state image already cleared.
                e.DrawDefault = true;
		}

        bool DisabledEvents = false;
        public void UpdateGuiData(string value)
        {
            // Building the tree sets Checked on each node. The flag stops AfterCheck from treating
            // those changes as user edits. The finally block clears it even if loading a file
            // throws.
            DisabledEvents = true;

            try
            {

                // All four definition files are read from the ExchangeClient folder under the
                // application root.
                string exchange = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");

                FillDisableColumns(value);

                // The index order must match the order of the root nodes added in
                // InitializeComponent.
                UpdateNode(Path.Combine(exchange, "catalogue_inshop3.xml"), tvColumns.Nodes[0]);
                UpdateNode(Path.Combine(exchange, "customer_inshop3.xml"), tvColumns.Nodes[1]);
                UpdateNode(Path.Combine(exchange, "order_inshop3.xml"), tvColumns.Nodes[2]);
                UpdateNode(Path.Combine(exchange, "order_items_inshop3.xml"), tvColumns.Nodes[3]);
            }
            finally
            {
                DisabledEvents = false;
            }

            
        }

        private void UpdateNode(string pathxml, TreeNode treeNode)
        {
            XmlDocument doc = new XmlDocument();
            // Load throws if a file is missing or malformed. The exception leaves UpdateGuiData
            // once its finally block runs, and any roots rebuilt before it keep their new
            // children.
            doc.Load(pathxml);
            doc = UpdateXmlDoc(doc);
            // Clearing first keeps repeated calls from adding the children twice.
            treeNode.Nodes.Clear();
            UpdateTreeNode(treeNode, doc.DocumentElement, 0);

        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Reset changes only this form's table. The caller sees the change through
            // GettSetting.
            table.Clear();

            // Passing an empty string rebuilds the tree with every field checked.
            UpdateGuiData("");
        }

        private void tvColumns_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (!DisabledEvents)
            {
                if (e.Node.Tag != null)
                {
                    // Unchecking stores false and checking again removes the entry, so the table
                    // only ever holds disabled fields.
                    if (!e.Node.Checked)
                        table[e.Node.Tag.ToString().ToLower()] = false;
                    else if (table.ContainsKey(e.Node.Tag.ToString().ToLower()))
                        table.Remove(e.Node.Tag.ToString().ToLower());
                }
            }
        }

        /// <summary>
        /// Table edits take effect as the user clicks, so the string reflects the tree when this is
        /// called, whichever button closed the form.
        /// </summary>
        public string GettSetting()
        {
            return ParseHashTableToValue(table);
        }

        /// <summary>
        /// Keys and values alternate, joined by "&amp;". For example, two disabled fields a and b
        /// give "a&amp;False&amp;b&amp;False". An empty table gives an empty string. A key that
        /// contains "&amp;" would shift the pairs when the string is read back.
        /// </summary>
        private string ParseHashTableToValue(Hashtable table)
        {
            string result = string.Empty;
            // Hashtable enumeration order is not defined, so the order of pairs in the string can
            // vary. Reading it back depends only on the pairing.
            foreach (object key in table.Keys)
			{
				if (result != string.Empty) result += "&";
				result += key.ToString().ToLower();
				result += "&";
				// bool.ToString yields "True" or "False", which bool.TryParse accepts when the
				// string is read back.
				result += table[key].ToString();
			}
            return result;
        }

        public void LoadSetting(string value)
        {

            // Entries are added or overwritten, never removed. FillDisableColumns clears the table
            // before calling this.
            ParseValueToHashTable(value, this.table);

        }

        /// <summary>
        /// Parts are read in pairs of key and value. An odd trailing key is ignored, and a pair
        /// with an empty key is skipped. A value that is not a valid boolean becomes false, which
        /// disables that field.
        /// </summary>
        private void ParseValueToHashTable(string value, Hashtable table)
        {
            if (value != null)
            {
                // A null value leaves the table unchanged.
                string[] parts = value.Split(new string[] { "&" }, StringSplitOptions.None);
                bool isValue = false;
                string key = string.Empty;
                foreach (string part in parts)
                {
                    if (!isValue)
                        key = part;
                    else if (!string.IsNullOrEmpty(key))
                    {
                        bool enabled;
                        // On failure, TryParse sets enabled to false.
                        bool.TryParse(part, out enabled);
                        table[key.ToLower()] = enabled;
                    }
                    isValue = !isValue;
                }
            }
        }

        #region Windows Form Designer generated code

        private AVGradientPanel gpClientArea;
        private Panel panel1;
        private Panel panel3;
        private WebBrowser webBrowser1;
        private AVThinPanel tpDesc;
        private AVThickPanel tpHeader;
        /// <summary>
        /// Checkboxes combined with OwnerDrawAll make DrawNode fire for every node, which is where
        /// non-field checkboxes are removed.
        /// </summary>
        private TreeView tvColumns;
        private Button btnCancel;
        private Button btnOk;
        private Button btnReset;
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            TreeNode ndCatalogue = new TreeNode("Katalog");
            TreeNode ndCustomers = new TreeNode("Zákazníci");
            TreeNode ndOrders = new TreeNode("Objednávky");
            TreeNode ndOrderItems = new TreeNode("Položky v objednávce");
            this.gpClientArea = new AVGradientPanel();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.tvColumns = new TreeView();
            this.webBrowser1 = new WebBrowser();
            this.tpDesc = new AVThinPanel();
            this.tpHeader = new AVThickPanel();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.btnReset = new Button();
            this.gpClientArea.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpClientArea
            // 
            this.gpClientArea.BackColor = SystemColors.Control;
            this.gpClientArea.ColorGradientEnd = SystemColors.Window;
            this.gpClientArea.ColorGradientStart = SystemColors.ControlLightLight;
            this.gpClientArea.Controls.Add(this.panel1);
            this.gpClientArea.Controls.Add(this.tpDesc);
            this.gpClientArea.Controls.Add(this.tpHeader);
            this.gpClientArea.Dock = DockStyle.Fill;
            this.gpClientArea.DoubleBufferedEnabled = true;
            this.gpClientArea.DrawBottomLine = true;
            this.gpClientArea.DrawGradient = true;
            this.gpClientArea.DrawLeftLine = true;
            this.gpClientArea.DrawRightLine = true;
            this.gpClientArea.DrawTopLine = false;
            this.gpClientArea.FrameBottomColor = Color.Gray;
            this.gpClientArea.FrameLeftColor = Color.Gray;
            this.gpClientArea.FrameRightColor = Color.Gray;
            this.gpClientArea.FrameTopColor = Color.Gray;
            this.gpClientArea.GradientAngle = 90F;
            this.gpClientArea.HorizontalStringAlignment = StringAlignment.Center;
            this.gpClientArea.Image = null;
            this.gpClientArea.ImageXPos = 9;
            this.gpClientArea.ImageYPos = 18;
            this.gpClientArea.Location = new Point(7, 7);
            this.gpClientArea.Name = "gpClientArea";
            this.gpClientArea.Size = new Size(550, 357);
            this.gpClientArea.TabIndex = 70;
            this.gpClientArea.VerticalStringAlignment = StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Transparent;
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.webBrowser1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 87);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(550, 270);
            this.panel1.TabIndex = 66;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tvColumns);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(550, 270);
            this.panel3.TabIndex = 67;
            // 
            // tvColumns
            // 
            this.tvColumns.CheckBoxes = true;
            this.tvColumns.Dock = DockStyle.Fill;
            this.tvColumns.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            this.tvColumns.Location = new Point(0, 0);
            this.tvColumns.Name = "tvColumns";
            ndCatalogue.Name = "ndCatalogue";
            ndCatalogue.Text = "Katalog";
            ndCustomers.Name = "ndCustomers";
            ndCustomers.Text = "Zákazníci";
            ndOrders.Name = "ndOrders";
            ndOrders.Text = "Objednávky";
            ndOrderItems.Name = "ndOrderItems";
            ndOrderItems.Text = "Položky v objednávce";
            this.tvColumns.Nodes.AddRange(new TreeNode[] {
            ndCatalogue,
            ndCustomers,
            ndOrders,
            ndOrderItems});
            this.tvColumns.RightToLeft = RightToLeft.No;
            this.tvColumns.RightToLeftLayout = true;
            this.tvColumns.Size = new Size(550, 270);
            this.tvColumns.TabIndex = 0;
            this.tvColumns.AfterCheck += new TreeViewEventHandler(this.tvColumns_AfterCheck);
            this.tvColumns.DrawNode += new DrawTreeNodeEventHandler(this.tvColumns_DrawNode);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Location = new Point(0, 0);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(550, 270);
            this.webBrowser1.TabIndex = 65;
            // 
            // tpDesc
            // 
            this.tpDesc.ColorGradientEnd = SystemColors.ControlLight;
            this.tpDesc.ColorGradientStart = SystemColors.ControlLightLight;
            this.tpDesc.Dock = DockStyle.Top;
            this.tpDesc.DoubleBufferedEnabled = true;
            this.tpDesc.DrawBottomLine = true;
            this.tpDesc.DrawGradient = true;
            this.tpDesc.DrawLeftLine = true;
            this.tpDesc.DrawRightLine = true;
            this.tpDesc.DrawTopLine = true;
            this.tpDesc.FrameBottomColor = SystemColors.ControlDarkDark;
            this.tpDesc.FrameLeftColor = SystemColors.ControlDarkDark;
            this.tpDesc.FrameRightColor = SystemColors.ControlDarkDark;
            this.tpDesc.FrameTopColor = Color.FromArgb(212, 208, 200);
            this.tpDesc.GradientAngle = 90F;
            this.tpDesc.HorizontalStringAlignment = StringAlignment.Near;
            this.tpDesc.Image = null;
            this.tpDesc.ImageXPos = 4;
            this.tpDesc.ImageYPos = 3;
            this.tpDesc.Location = new Point(0, 25);
            this.tpDesc.Margin = new Padding(0);
            this.tpDesc.Name = "tpDesc";
            this.tpDesc.Size = new Size(550, 62);
            this.tpDesc.TabIndex = 64;
            this.tpDesc.VerticalStringAlignment = StringAlignment.Center;
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = SystemColors.ControlDark;
            this.tpHeader.ColorGradientEnd = SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = SystemColors.ControlLight;
            this.tpHeader.Dock = DockStyle.Top;
            this.tpHeader.DoubleBufferedEnabled = true;
            this.tpHeader.DrawBottomLine = true;
            this.tpHeader.DrawGradient = false;
            this.tpHeader.DrawLeftLine = true;
            this.tpHeader.DrawRightLine = true;
            this.tpHeader.DrawTopLine = true;
            this.tpHeader.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.tpHeader.ForeColor = Color.White;
            this.tpHeader.FrameBottomColor = Color.Gray;
            this.tpHeader.FrameLeftColor = Color.Gray;
            this.tpHeader.FrameRightColor = Color.Gray;
            this.tpHeader.FrameTopColor = Color.Gray;
            this.tpHeader.GradientAngle = 90F;
            this.tpHeader.HorizontalStringAlignment = StringAlignment.Near;
            this.tpHeader.Image = null;
            this.tpHeader.ImageXPos = 4;
            this.tpHeader.ImageYPos = 3;
            this.tpHeader.Location = new Point(0, 0);
            this.tpHeader.Name = "tpHeader";
            this.tpHeader.Size = new Size(550, 25);
            this.tpHeader.TabIndex = 63;
            this.tpHeader.Tag = "";
            this.tpHeader.Text = "Rozšířené nastavení přenosu dat";
            this.tpHeader.VerticalStringAlignment = StringAlignment.Center;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(398, 370);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 71;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(482, 370);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 72;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnReset.Location = new Point(254, 370);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new Size(119, 23);
            this.btnReset.TabIndex = 73;
            this.btnReset.Text = "Výchozí nastavení";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new EventHandler(this.button1_Click);
            // 
            // ESExportRestrictions
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(564, 404);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gpClientArea);
            this.Name = "ESExportRestrictions";
            this.Padding = new Padding(7, 7, 7, 40);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ESExportRestrictions";
            this.FormClosed += new FormClosedEventHandler(this.ESExportRestrictions_FormClosed);
            this.FormClosing += new FormClosingEventHandler(this.ESExportRestrictions_FormClosing);
            this.gpClientArea.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
