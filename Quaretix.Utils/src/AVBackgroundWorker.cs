/*
 * A BackgroundWorker that also holds a settable list of arbitrary objects, starting empty.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Quaretix.Utils
{
   public class AVBackgroundWorker: BackgroundWorker
   {
      private List<object> parameters = new List<object>();
      public List<object> Parameters
      {
         get { return parameters; }
         set { parameters = value; }
      }
   }
}
