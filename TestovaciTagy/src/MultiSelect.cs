namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Select of the shop's choices in which several items can be chosen.
    /// </summary>
    public class MultiSelect : InshopSelectProvider
    {
        public MultiSelect()
        {
            Multiple = true;
        }
    }
}
