/*
 * Walks an array forward and backward with one shared index, and lets the caller test whether
 * another item exists in either direction without moving. The index starts at -1, before the first
 * item, as IEnumerator expects, and Reset returns it there.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    ///  Umoznuje prochazet datovou stukturu v obou smerech a porovnat zda je vpredu nebo vzadu dalsi polozka
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ForwardBackwardEnumerator<T> : IForwardBackwardEnumerator<T>
    {
        private T[] _Data;
        private int _CurrentIndex;
        private bool _Disposed;

        public ForwardBackwardEnumerator(T[] Data)
        {
            if (Data == null) throw new ArgumentNullException("Data");
            _Data = Data;
            _CurrentIndex = -1;
        }

        #region Methods

        public void Reset()
        {
            _CurrentIndex = -1;
        }

        public bool MoveNext()
        {
            if (_CurrentIndex < _Data.Length - 1)
            {
                _CurrentIndex++;
                return true;
            }
            return false;
        }

        public bool MovePrev()
        {
            // Stops at index 0, so MovePrev never returns to the before-first position; only Reset
            // goes back to -1.
            if (_CurrentIndex > 0)
            {
                _CurrentIndex--;
                return true;
            }
            return false;
        }

        public bool ExistsNext()
        {
            // Uses the same test as MoveNext, so it is true exactly when MoveNext would succeed;
            // for a three-item array it is false at index 2.
            return _CurrentIndex < _Data.Length - 1;
        }

        public bool ExistsPrev()
        {
            return _CurrentIndex > 0;
        }
        #endregion

        #region Properties

        public T Current { get { return _Data[_CurrentIndex]; } }

        object IEnumerator.Current { get { return Current; } }

        #endregion

        public void Dispose()
        {
            if (!_Disposed)
            {
                _Data = null;
                _Disposed = true;
            }
        }

        public bool PathEndsWithSlash { get; set; }
    }
}
