/*
 * Carries each collection ISObjectSelect loads to OnGetCollection handlers.
 */
using System;

namespace Quaretix.InShop.Designer.GUI.Components.FilteringControls
{
    public class GetCollectionEventArgs: EventArgs
    {
        public BusinessLayer.BasicCollection Collection;
    }
}
