using System;
using System.Collections;
using System.Windows.Forms;
using Tao.OpenGl;

namespace sk.allanix.sphere.environment
{
    /// <summary>
    ///  Element comparer class
    /// </summary>
    public class ComparerOfElements : IComparer {

        public ComparerOfElements()
        {}

        // Compare method
        int IComparer.Compare( Object x, Object y )
        {
            // Both arguments must be Element. Size is width + height, so 3x5 and 4x4 compare equal
            // (8 against 8).
            Element first = (Element) x;
            Element second = (Element) y;

            // element1 has the same total size as element2
            if ((first.width + first.height) == (second.width + second.height))
            {
                return 0;
            }
            // check if element1 has not less total size than element2
            if (!((first.width + first.height) - (second.width + second.height) < 0))
            { 
                // Positive when first is larger, so an ascending sort runs from smallest to
                // largest.
                return 1; 
            }
            // element1 has less total size than element2
			return -1; 
        }
    }
}
