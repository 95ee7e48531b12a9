using System;
using System.Linq;

namespace Quaretix.InShop.Modules.FriendlyURL.Collections
{
    /// <summary>
    /// Case sensitive inplementation of <see cref="TreeBase"/>.
    /// </summary>
    internal class CaseSensitiveTreeBase<ValueType> : TreeBase<ValueType>
    {
        /// <summary>
        /// Initializes instance of comparer. By default it initializes
        /// case insensitive implementation, but you can override it.
        /// </summary>
        /// <remarks>WARNING! DO NOT call this method from constructor!</remarks>
        protected override void InitComparer()
        {
            // Swaps in the case-sensitive comparer. It must run after construction, because the
            // base type may still be initializing its fields.
            _Comparer = TreeBase<ValueType>._ComparerCaseSensitive;
        }
    }
}
