using ParcelFiller.ParcelInterfaces;
using System;


namespace ParcelFiller.ParcelFiller
{
    /// <summary>
    /// Exception raised when packing was not done because the boxes are overlapping
    /// </summary>
    public class BoxesOverlappingException : Exception
    {
        /// <summary>
        /// Initializes new instance of exception
        /// </summary>
        public BoxesOverlappingException()
        {

        }
    }
}
