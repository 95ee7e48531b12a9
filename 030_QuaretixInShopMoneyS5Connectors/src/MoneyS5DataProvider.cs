using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.MoneyS5Connectors
{
    /// <summary>
    /// Process provider for this connector: select and update always report RutineError and file
    /// checks always pass.
    /// </summary>
    class MoneyS5DataProvider : ProcessDataProvider
    {
        public MoneyS5DataProvider(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {         
        }

        public override void Select(Channel channel)
        {
            States state = States.RutineError;
            OnSelectCompleted(new EventArgs<States>(state));
        }

        public override void Update(Channel channel)
        {
            States state = States.RutineError;
            OnUpdateCompleted(new EventArgs<States>(state));
        }

        protected override States AnalyzeSelectResult(Channel channel)
        {
            return States.RutineError;
        }

        protected override States AnalyzeUpdateResult(Channel channel)
        {
            States state = States.RutineError;
            return state;
        }

        protected override bool CheckFiles(CheckFilesMethod method, IEnumerable<string> files)
        {
            return true;
        }
    }
}
