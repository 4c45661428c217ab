/*
 * Packs 32 boolean flags into one int. Bit 31 marks the flags valid: SetValue turns it on, while
 * assigning Value takes bit 31 from the given int.
 */
using System;
using System.Collections;

namespace EvriNo.Base
{
    /// <summary>
    /// Bit array which accepts int (32 bit) items.
    /// </summary>
    public class gbBitArray
    {
        private BitArray bitArray = new BitArray(32);

        public int? Value
        {
            get
            {
                // CopyTo packs bits 0 to 31 into one int, bit 31 being the sign bit: after
                // SetValue(0, true) on a fresh array Value reads -2147483647, and it never reads
                // null.
                int[] x = new int[1];
                bitArray.CopyTo(x, 0);
                return x[0];
            }
            set
            {
                if (value.HasValue)
                {
                    this.bitArray = new BitArray(new int[] { value.Value });
                }
                else
                {
                    // Null clears every bit, so IsValid becomes false.
                    this.bitArray = new BitArray(new int[] { 0 });
                }
            }
        }


        public void SetValue(Int32 index, bool value)
        {
            bitArray.Set(31, true); // Magic 32nd bit means rest of the values are valid 
            bitArray.Set(index, value);
        }

        public bool GetValue(Int32 index)
        {
            return bitArray.Get(index);
        }

        public bool IsValid
        {
            get
            {
                return bitArray.Get(31);
            }
        }

    }
}
