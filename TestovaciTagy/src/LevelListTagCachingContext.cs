using System;
using Quaretix.InShop.Base;

namespace Quaretix.InShop.Modules
{
   /// <summary>
   /// Contexts for simple caching controll. Instance of this class is passed to inner tags via 
   /// SM.CacheableTagContext.
   /// </summary>
   /// <remarks>The instance is created every time method DoProcessCachableTag of LevelList tag
   /// has to get doCache and priority parameters. </remarks>
   class LevelListTagCachingContext : CollectionTagCachingContext
   {
      /// <summary>
      /// Becomes true once a levellist or levelbasictree tag has registered an option, and is never
      /// reset afterwards.
      /// </summary>
      bool isInnerList = false;

      public override void SetTagCachingOption(string tagName, ITagCachingOption value)
      {
         base.SetTagCachingOption(tagName, value);
         // Because && binds tighter than ||, a "levelbasictree" name sets the flag even when it is
         // already set. The result is the same either way.
         if (!isInnerList && tagName.ToLower() == "levellist" || tagName.ToLower() == "levelbasictree")
            isInnerList = true;
      }

      public override bool IsCachingPossible
      {
         get
         {
            // Caching is allowed only inside an inner level list, and only when the base context
            // also allows it.
            return isInnerList && base.IsCachingPossible;
         }
      }
   }
}
