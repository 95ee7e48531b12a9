/*
 * Stores a fixed-size 3D grid of booleans in one flat BitArray, bounds-checking each axis on every
 * Get, Set or indexer access before flattening the coordinates to an index.
 */
using System;
using System.Collections;

namespace ParcelFiller.ParcelFiller
{
    class BitArray3D
    {
        private BitArray _array;
        private int _dimension1;
        private int _dimension2;
        private int _dimension3; 

        public BitArray3D(int dimension1, int dimension2, int dimension3) 
        {
            if (dimension1 <= 0) 
                throw new ArgumentOutOfRangeException( "dimension1", dimension1, string.Empty );
            if (dimension2 <= 0) 
                throw new ArgumentOutOfRangeException( "dimension2", dimension2, string.Empty );
            if (dimension3 <= 0) 
                throw new ArgumentOutOfRangeException( "dimension3", dimension3, string.Empty );

            _dimension1 = dimension1;
            _dimension2 = dimension2;
            _dimension3 = dimension3;

            // Allocates one bit per cell, and every bit starts false, so the grid begins empty.
            _array = new BitArray( dimension1 * dimension2 * dimension3);
        }

        private int getIndex(int x, int y, int z) 
        {
            // Flattens with x varying fastest, then y, then z; for dimensions 4×3×2, cell (1,2,1)
            // maps to 1*12 + 2*4 + 1 = 21.
            return z * _dimension1 * _dimension2 + y * _dimension1 + x;
        }

        public bool Get(int x, int y, int z) 
        {
            CheckBounds( x, y, z );

            int index = getIndex( x, y, z );
            return _array[index];
        }

        public bool Set(int x, int y, int z, bool val) 
        {
            CheckBounds( x, y, z );

            int index = getIndex( x, y, z );
            // Returns the value just stored, not the cell's previous value.
            return _array[index] = val;
        }

        public bool this[int x, int y, int z] 
        {
            get { return Get( x, y, z ); }
            set { Set( x, y, z, value ); }
        }

        /// <summary>
        /// Checks each axis separately, because in a width-4 grid x = 4 would otherwise land on (0,
        /// y+1, z).
        /// </summary>
        private void CheckBounds(int x, int y, int z) 
        {
            if (x < 0 || x >= _dimension1)
                throw new IndexOutOfRangeException();
            if (y < 0 || y >= _dimension2)
                throw new IndexOutOfRangeException();
            if (z < 0 || z >= _dimension3)
                throw new IndexOutOfRangeException();
        }
    }
}
