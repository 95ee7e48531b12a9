using System;
using System.Collections.Generic;
using System.Collections;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Enumerator with possibilities of moving to next and prev items.
    /// </summary>
    /// <typeparam name="T">Data type of enumerated items</typeparam>
    public interface IForwardBackwardEnumerator<T> : IEnumerator<T>
    {
        /// <summary>
        /// Go to prev item. (MoveNext is in IEnumerator).
        /// </summary>
        /// <returns>True if was already enumerated at least one item and there is another item to enumerate, false otherwise.</returns>
        Boolean MovePrev();

        /// <summary>
        /// Indicates, whether next item is available, but do not move to it.
        /// </summary>
        /// <returns>True if finished enumeration or no item enumerated yet, false if exists other item to be enumerated.</returns>
        Boolean ExistsNext();

        /// <summary>
        /// Indicates, whether prev item is available, but do not move backwards.
        /// </summary>
        /// <returns>True if enumeration started on the first item.</returns>
        Boolean ExistsPrev();

        /// <summary>
        /// True if current path ends with slash like here "dir1/dir2/"
        /// </summary>
        Boolean PathEndsWithSlash { get; }
    }
}
