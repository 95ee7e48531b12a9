using System;
using System.Linq;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Lazy slave, one that may wait to the moment it will 
    /// really need actual data value.
    /// </summary>
    public interface ILazySlave
    {
        /// <summary>
        /// Tell slave, that master's data has changed.
        /// </summary>
        void Invalidate();
    }


    /// <summary>
    /// Lazy master, source of actual values, collects and cache
    /// notifications from its slaves about data change, but do not
    /// recalculate actual value until it is neccessary.
    /// </summary>
    /// <typeparam name="DataType"></typeparam>
    public interface ILazyMaster<DataType>
    {
        /// <summary>
        /// Chances are to calculate actual value, however it
        /// MAY calculate it when any its lazy slave has changed.
        /// </summary>
        DataType GetActualValue(Object Sender);

        /// <summary>
        /// This method is called by a slave, when it has changed,
        /// but it is not neccessary to calculate actual value
        /// immediately.
        /// </summary>
        /// <param name="Sender"></param>
        void SlaveChangedNotification(Object Sender);
    }
}
