/*
 * Declares one contract method, ShowAgend, taking a module's Guid.
 */
using System;

namespace Quaretix.Utils
{
   public interface ISharedAssemblyInterface
   {
      void ShowAgend(Guid ModuleID);
   }
}
