using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Puvodni barvy a pismo zaskrtnuteho uzlu stromu kategorii; po odskrtnuti se uzlu vrati.
    /// </summary>
    public class NodeStyleContainer
    {
        public TreeNode Node { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
    }
}
