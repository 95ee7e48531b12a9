using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Identifikatory obrazku vzhledu (kolekce ImageIdentifiers), serazene podle skupiny (Priority) a jmena.
    /// </summary>
    public class ImageIdentifierCollection : BasicCollection
    {
        private int _Priority = int.MinValue;

        public ImageIdentifierCollection(BusinessCore core, string Name) : base(core, Name) { }

        public ImageIdentifierCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new ImageIdentifier this[int index]
        {
            get { return (ImageIdentifier)base[index]; }
        }

        /// <summary>
        /// Razeni podle skupiny; dotaz kolekce radi vzdy podle skupiny a jmena.
        /// </summary>
        public bool OrderByPriority { get; set; }

        /// <summary>
        /// Jen identifikatory dane skupiny; int.MinValue = vsechny.
        /// </summary>
        public int Priority
        {
            get { return _Priority; }
            set
            {
                _Priority = value;
                if (value != int.MinValue)
                    setFilterCondition("ImageIdentifierPriority", value);
            }
        }
    }
}
