/*
 * Extends PathParser so that its path text can come from an owning ILazyMaster<string>. Invalidate
 * only clears IsValid. The next read or write then fetches GetActualValue(this) and loads it
 * through base.Path before doing its own work, and every change afterwards reports
 * SlaveChangedNotification(this) back to that master. Changes to this parser's own document reach
 * it through the overridden SlaveChangedNotification, which passes the notice one level up.
 */
namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary> LazyMaster and LazySlave pattern implementation for PathParser class.</summary>
    public class PathParser_Lazy : PathParser, ILazySlave
    {

        // Attributes
        protected ILazyMaster<string> LazyMaster;

        /// <summary>
        /// False after Invalidate, until the next member reloads the text from LazyMaster. The
        /// constructor starts it as true, so a new instance uses its own Path until it is first
        /// invalidated.
        /// </summary>
        protected bool IsValid;

        #region Constructors

        public PathParser_Lazy(ILazyMaster<string> LazyMaster)
            : this("", 0, LazyMaster)
        {
        }

        public PathParser_Lazy(string Path, int PathInfoSegmentsCount, ILazyMaster<string> LazyMaster)
            : base(Path, PathInfoSegmentsCount)
        {
            IsValid = true;
            this.LazyMaster = LazyMaster;
        }
        #endregion

        #region Public methods
        public override void Add(string Item)
        {
            if ((!IsValid))
            {
                // The refresh writes base.Path rather than Path, because the overriding setter
                // would report the fetched text back to the master as a change. The base setter
                // also drops the parsed segments, invalidates the document and resets the
                // path-info count to zero.
                base.Path = LazyMaster.GetActualValue(this);
                IsValid = true;
            }

            base.Add(Item);

            // The master is notified after base.Add, so the segment list is already updated when
            // it hears of the change.
            LazyMaster.SlaveChangedNotification(this);
        }

        public override void AppendSegments(string Segments)
        {
            if ((!IsValid))
            {
                base.Path = LazyMaster.GetActualValue(this);
                IsValid = true;
            }

            base.AppendSegments(Segments);

            LazyMaster.SlaveChangedNotification(this);
        }
        #endregion

        #region Public properties
        public override int Count
        {
            get
            {
                if ((!IsValid))
                {
                    base.Path = LazyMaster.GetActualValue(this);
                    IsValid = true;
                }

                return base.Count;
            }
        }
        public override FileName Document
        {
            get
            {
                if ((!IsValid))
                {
                    base.Path = LazyMaster.GetActualValue(this);
                    IsValid = true;
                }

                return base.Document;
            }
        }

        public override bool IsDirectory
        {
            get
            {
                if ((!IsValid))
                {
                    base.Path = LazyMaster.GetActualValue(this);
                    IsValid = true;
                }

                return base.IsDirectory;
            }
        }

        public override string Path
        {
            get
            {
                if ((!IsValid))
                {
                    base.Path = LazyMaster.GetActualValue(this);
                    IsValid = true;
                }

                return base.Path;
            }
            set
            {
                // A directly set value counts as fresh, so IsValid is set before the master is
                // told of the new text.
                base.Path = value;
                IsValid = true;
                LazyMaster.SlaveChangedNotification(this);
            }
        }

        public override string this[int Key]
        {
            get
            {
                if ((!IsValid))
                {
                    base.Path = LazyMaster.GetActualValue(this);
                    IsValid = true;
                }

                return base[Key];
            }
            set
            {
                if ((!IsValid))
                {
                    base.Path = LazyMaster.GetActualValue(this);
                    IsValid = true;
                }

                base[Key] = value;

                LazyMaster.SlaveChangedNotification(this);
            }
        }
        public override void RemoveAt(int Key)
        {
            if ((!IsValid))
            {
                base.Path = LazyMaster.GetActualValue(this);
                IsValid = true;
            }

            base.RemoveAt(Key);

            LazyMaster.SlaveChangedNotification(this);
        }
        #endregion

        #region ILazySlave Members
        /// <summary>
        /// Implemented explicitly, so it is reached only through an ILazySlave reference.
        /// </summary>
        void ILazySlave.Invalidate()
        {
            // Target need not be processed unless validity is asked for in one of properties.
            IsValid = false;
        }
        #endregion

        /// <summary>
        /// The base handles the notice only when Sender is this parser's document: it marks the
        /// path stale and the document segment invalid. The notice is forwarded to the master in
        /// every case, so the master also learns that this path changed.
        /// </summary>
        public override void SlaveChangedNotification(object Sender)
        {
            base.SlaveChangedNotification(Sender);
            LazyMaster.SlaveChangedNotification(this);
        }

        public override IForwardBackwardEnumerator<string> GetEnumerator()
        {
            if ((!IsValid))
            {
                base.Path = LazyMaster.GetActualValue(this);
                IsValid = true;
            }

            return base.GetEnumerator();
        }
    }
}
