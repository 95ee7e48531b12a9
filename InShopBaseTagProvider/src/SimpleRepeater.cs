using System.ComponentModel;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Repeats its content (ItemTemplate) RepeatCount times, each copy in its own naming
    /// container (e.g. the rows of a quick-order form, QuickOrder).
    /// </summary>
    [ParseChildren(true, "ItemTemplate")]
    [PersistChildren(false)]
    public class SimpleRepeater : Control, INamingContainer
    {
        private int _repeatCount = 1;

        [Browsable(false), PersistenceMode(PersistenceMode.InnerDefaultProperty), TemplateContainer(typeof(Container))]
        public ITemplate ItemTemplate { get; set; }

        [Bindable(true), Category("Data"), DefaultValue(1)]
        public int RepeatCount
        {
            get { return _repeatCount; }
            set { _repeatCount = value; }
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            if (ItemTemplate == null)
                return;
            for (int i = 0; i < RepeatCount; i++)
            {
                Container item = new Container();
                item.ID = "i" + i;
                ItemTemplate.InstantiateIn(item);
                Controls.Add(item);
            }
        }
    }
}
