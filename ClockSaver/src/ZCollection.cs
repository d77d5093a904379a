/*
 * ArrayList subclasses whose read-only indexers cast stored items to ZVertex or PointF; reading an
 * item of another type throws InvalidCastException.
 */
using System.Collections;
using System.Drawing;

namespace ClockSaver
{
    public class ZVCollection : ArrayList
    {
        public new ZVertex this[int index]
        {
            get { return (ZVertex)base[index]; }
        }
    }

    public class PtCollection : ArrayList
    {
        public new PointF this[int index]
        {
            get { return (PointF)base[index]; }
        }
    }
}
