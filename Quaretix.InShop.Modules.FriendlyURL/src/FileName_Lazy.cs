/*
 * Holds a file name whose value comes from a master on demand. After Invalidate, the next read or
 * write of Extension, Name or WholeFileName fetches the current string with GetActualValue and
 * stores it through the base WholeFileName setter, so the refresh itself sends no notification.
 * Each setter then calls SlaveChangedNotification so the master learns of the change. Both
 * constructors start valid, so until Invalidate is called the base values are used as they stand.
 */
using BL = Quaretix.Components;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// ILazySlave implementation for lazy way of filename splittinf
    /// Vzhledem k tomu, ze se jedna o SLAVE, tak se musi nasledujici metoda pouzivat
    /// LazyMaster.SlaveChangedNotification(this); 
    /// </summary>
    public class FileName_Lazy : FileName, ILazySlave
    {
        /// <summary>
        /// Supplies the value on refresh and receives a notification after each set.
        /// </summary>
        private ILazyMaster<string> LazyMaster;

        /// <summary>
        /// False only between Invalidate and the next property access, which refreshes once and
        /// sets it back to true.
        /// </summary>
        protected bool IsValid;

        /// <summary>
        /// Konstruktor se pouziva, pokud v design time skutecne nezname hodnotu filename
        /// </summary>
        /// <param name="LazyMaster"></param>
        public FileName_Lazy(ILazyMaster<string> LazyMaster)
        {
            this.LazyMaster = LazyMaster;
            IsValid = true;
        }

        public FileName_Lazy(string kFileName,ILazyMaster<string> LazyMaster) :  base(kFileName)
        {
            this.LazyMaster = LazyMaster;
            IsValid = true;
        }

        public override string Extension
        {
            get {
                if (!IsValid) 
                {
                    base.WholeFileName = LazyMaster.GetActualValue(this);
                    IsValid = true;
                }
                return base.Extension;
            }
            // The refresh runs before the assignment so the new extension is applied to the
            // master's current value rather than to a stale one.
            set {
                if (!IsValid) 
                {
                    base.WholeFileName = LazyMaster.GetActualValue(this);
                    IsValid = true;
                }
                base.Extension = value;
                LazyMaster.SlaveChangedNotification(this);
            }
        }

        public override string Name
        {
            get {
                if (!IsValid) 
                {
                    base.WholeFileName = LazyMaster.GetActualValue(this);
                    IsValid = true;
                }
                return base.Name;
            }
            set {
                if (!IsValid) 
                {
                    base.WholeFileName = LazyMaster.GetActualValue(this);
                    IsValid = true;
                }
                base.Name = value;
                LazyMaster.SlaveChangedNotification(this);
            }
        }

        public override string WholeFileName
        {
            get
            {
                if (!IsValid)
                {
                    base.WholeFileName = LazyMaster.GetActualValue(this);
                    IsValid = true;
                }
                return base.WholeFileName;
            }
            set
            {
                // No refresh here, since the whole value is replaced; setting IsValid keeps a
                // pending refresh from later overwriting what was just assigned.
                base.WholeFileName = value;
                IsValid = true;
                LazyMaster.SlaveChangedNotification(this);
            }
        }

        /// <summary>
        /// Only marks the value stale; the master is not asked until a property is next used.
        /// </summary>
        public void Invalidate()
        {
            IsValid = false;
        }
    }
}
