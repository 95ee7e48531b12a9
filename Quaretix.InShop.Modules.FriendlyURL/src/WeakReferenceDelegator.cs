/*
 * Lets an event hold its subscriber only weakly: the constructor splits the delegate into a weak
 * reference to its target object and its method, and the subclass supplies a mediator delegate
 * that the implicit conversion to T hands out for subscribing. Raising the mediator calls
 * InvokeTargetDelegete, which binds the method to the target again if it still lives; once the
 * target is gone a flag makes later calls return at once.
 */
using System;
using System.Linq;
using System.Reflection;
using Quaretix.InShop.Modules.InShopModuleInterface;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    ///<summary>
    /// Reprezentuje slaby delegat - ten je zavolan s delegatem zalensenym ve slabe reference, pokud je zivy objekt zavolame, jinak objekt odregistruje delegata. 
    ///</summary>
    public abstract class WeakReferenceDelegator<T>
    {
        ///<summary>
        /// Vraci platný delegát nebo NULL
        ///</summary>
        ///<param name="This">Slaby delegat</param>
        public static implicit operator T(WeakReferenceDelegator<T> This)
        {
            // A null delegator converts to null; otherwise every conversion returns the same
            // stored mediator, so an add and a later remove through the conversion refer to the
            // same delegate.
            if (This == null || This.Equals(default(T)))
            {
                return default(T);
            }
            return This._MediatorDelegate;
        }

        readonly WeakReference _Target;
        readonly MethodInfo _TargetMethod;

        public WeakReferenceDelegator(T TargetDelegate)
        {
            // T is checked at run time to be Delegate or a subtype, since the generic parameter
            // carries no such constraint.
            if (typeof(T) != typeof(Delegate) && !typeof(T).IsSubclassOf(typeof(Delegate)))
                throw new Exception("Invalid generic parameter: " + typeof(T).FullName + "  - T must inherit from System.Delegate.");

            if (TargetDelegate == null)
                throw new ArgumentNullException("TargetDelegate");

            if ((TargetDelegate as Delegate) == null)
                throw new ArgumentException("Invalid type: " + TargetDelegate.GetType().FullName, "TargetDelegate");

            // For a static method Target is null, so the first invocation finds no target and
            // marks it collected.
            _Target = new WeakReference((TargetDelegate as Delegate).Target);
            _TargetMethod = (TargetDelegate as Delegate).Method;

            FriendlyURLLog.Log.Write("Vytvorena slaba reference na objekt typu " + _Target.GetType().Name, LoggingPriority.DEBUG);

            // Called from the base constructor, before the subclass constructor body runs, so an
            // override must not depend on subclass fields.
            _MediatorDelegate = GetMediatorDelegate();

            if ((_MediatorDelegate as Delegate) == null)
                new Exception("Invalid Delegate");
        }

        readonly T _MediatorDelegate;

        protected void InvokeTargetDelegete(Object[] Params)
        {
            if (_TargetCollected)
                return;
            try
            {
                Object TargetObject = _Target.Target;

                if (TargetObject == null)
                {
                    _TargetCollected = true;
                    return;
                }

                Delegate SlotDelegate = Delegate.CreateDelegate(typeof(T), TargetObject, _TargetMethod, true);
                FriendlyURLLog.Log.Write("Spoustim delegata", LoggingPriority.DEBUG);
                SlotDelegate.DynamicInvoke(Params);
                
            }
            catch(InvalidOperationException)
            {
                _TargetCollected = true;
            }
        }

        /// <summary>
        /// Volatile so a flag set while one thread raises the event is seen by other threads.
        /// </summary>
        volatile bool _TargetCollected;
        /// <summary>
        /// Získá delegáta, který provádí nastavené operace
        /// </summary>
        protected abstract T GetMediatorDelegate();

    }

    #region Nested type: WeakLoggingPriorityChangedDelegator

    internal class WeakLoggingPriorityChangedDelegator : WeakReferenceDelegator<FileLog.LoggingPriorityChangeDelegate>
    {
        #region Public Constructors

        internal WeakLoggingPriorityChangedDelegator(FileLog.LoggingPriorityChangeDelegate TargetDelegate)
            : base(TargetDelegate) { }

        #endregion

        #region Abstract Methods

        protected override FileLog.LoggingPriorityChangeDelegate GetMediatorDelegate()
        {
            return MediatorDelegate;
        }

        #endregion

        #region Private Methods

        private void MediatorDelegate(LoggingPriority NewLoggingPriority)
        {
            InvokeTargetDelegete(new object[] { NewLoggingPriority });
        }

        #endregion
    }

    #endregion

}
