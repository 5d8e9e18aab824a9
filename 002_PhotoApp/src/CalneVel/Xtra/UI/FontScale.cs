/*
 * Holds one shared instance whose settable SystemScale is 0 until assigned; the lock only guards
 * returning that already created instance.
 */
using CalneVel.Xtra.Imageing;
using System;

namespace CalneVel.Xtra.UI
{
    public class FontScale
    {
        private static readonly FontScale _instance = new FontScale();

        private static readonly Object _instanceLock = new Object();

        public float SystemScale { get; set; }


        public static FontScale Current
        {
            get
            {
                lock (_instanceLock)
                {
                    return _instance;
                }
            }
        }
    }
}
