using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// ComboBox v toolbaru s kontextovou nabidkou vlastniho pole.
	/// </summary>
	public class PKToolStripComboBox : ToolStripComboBox
	{
		public ContextMenuStrip ContextMenuStrip
		{
			get { return ComboBox.ContextMenuStrip; }
			set { ComboBox.ContextMenuStrip = value; }
		}
	}
}
