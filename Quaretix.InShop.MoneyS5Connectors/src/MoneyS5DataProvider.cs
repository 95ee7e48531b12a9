/*
 * Gives the process framework a provider whose operations never read the channel they are given.
 * Select and Update raise their completion events from inside the call, and the Analyze methods
 * return the same constant state, so nothing waits on an outside process.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Provider;

namespace Quaretix.InShop.MoneyS5Connectors
{
    /// <summary>
    /// Process provider for this connector: select and update always report Failed and file
    /// checks always pass.
    /// </summary>
    class MoneyS5DataProvider : ProcessDataProvider
    {
        /// <summary>
        /// Passes configuration and relation database straight to the base; the class adds no state
        /// of its own.
        /// </summary>
        public MoneyS5DataProvider(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {         
        }

        public override void Select(Channel channel)
        {
            States state = States.Failed;
            // The event is raised synchronously, so listeners run before Select returns.
            OnSelectCompleted(new EventArgs<States>(state));
        }

        public override void Update(Channel channel)
        {
            States state = States.Failed;
            OnUpdateCompleted(new EventArgs<States>(state));
        }

        protected override States AnalyzeSelectResult(Channel channel)
        {
            return States.Failed;
        }

        protected override States AnalyzeUpdateResult(Channel channel)
        {
            States state = States.Failed;
            return state;
        }

        /// <summary>
        /// Both the check method and the file list are ignored.
        /// </summary>
        protected override bool CheckFiles(CheckFilesMethod method, IEnumerable<string> files)
        {
            return true;
        }
    }
}
