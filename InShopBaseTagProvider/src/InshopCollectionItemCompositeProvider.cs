namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Item tag that writes controls made from its processor's result (a select of the item's
    /// choices...): the subclass asks the processor (DoProcessTag) and adds the controls; this
    /// base writes no text of its own.
    /// </summary>
    public class InshopCollectionItemCompositeProvider : InshopBaseCollectionItemProvider
    {
        /// <summary>
        /// Name of the form field the tag's control posts.
        /// </summary>
        public virtual string Name { get; set; }

        protected override void CreateChildControls()
        {
        }
    }
}
