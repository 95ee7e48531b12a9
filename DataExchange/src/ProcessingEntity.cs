/*
 * Base for one entity in a processing list. It fixes an ID and a data type when constructed and
 * exposes its own exchange statuses, which ProcessingEntitiesList merges. A cancel request is
 * flagged and handled in one step.
 */
namespace Quaretix.InShop.DataExchange
{
    public abstract class ProcessingEntity : ProcessingObject
    {
        protected int _ID;       
        protected override void SetCancelRequest()
        {
            base.SetCancelRequest();
            HandleCancelRequest();
        }

        public int ID { get { return _ID; } }
        protected ExchangeStatusItemsResults _ExchangeStatusResults = new ExchangeStatusItemsResults();
        
        protected ProcessingEntity(int ID, ProcessingDataType DataType)
        {
            _ID = ID;
            _DataType = DataType;
        }

        public ExchangeStatusItemsResults ExchangeStatusResults
        {
            get
            {
                return _ExchangeStatusResults;
            }
        }
    }
}
