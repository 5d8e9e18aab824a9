/*
 * Forwards back requests from two callers to a single navigation Provider, unless back navigation
 * is blocked. There is one static instance per enum type argument. Inizialize must bind a Provider
 * before either call method is used, or the call throws. BlockBackStack and UnblockBackStack
 * toggle a flag that makes both call methods do nothing while it is set.
 */
using System;

namespace CalneVel.Navigation
{

    public class BackStackProvider<EViewType> where EViewType : Enum
    {
        /// <summary>
        /// Built by the static initializer, so the lock in Instance only guards reading this
        /// object, which already exists.
        /// </summary>
        private static readonly BackStackProvider<EViewType> _instance = new BackStackProvider<EViewType>();

        private static readonly Object _instanceLock = new Object();

        /// <summary>
        /// Stays false until Inizialize runs; both call methods throw while it is false.
        /// </summary>
        private bool _inizialized = false;

        private Provider<EViewType> _navigationprovider;

        private bool _blocked = false;

        public static BackStackProvider<EViewType> Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    return _instance;
                }
            }
        }


        /// <summary>
        /// A later call replaces the bound provider; nothing stops it from being called twice.
        /// </summary>
        public void Inizialize(Provider<EViewType> navigation)
        {
            this._navigationprovider = navigation;
            this._inizialized = true;
        }

        public void BlockBackStack()
        {
            this._blocked = true;
        }

        public void UnblockBackStack()
        {
            this._blocked = false;
        }

        /// <summary>
        /// Wird von der Nativen IOs App aufgerufen wenn die zurück Geste benutzt wird
        /// </summary>
        public void CallBackstackFromNativApp()
        {
            if (!_inizialized)
            {
                throw new Exception("Provider need to be inizialized before used");
            }
            if (!_blocked)
            {
                // Calls GoToLastView without a parameter, so the provider returns with the
                // LeftFromBack transition.
                _navigationprovider.GoToLastView();
            }
        }

        /// <summary>
        /// Wird in der geteilten Codebase im MasterView aufgerufen
        /// </summary>
        public void CallFromSharedProject()
        {
            if (!_inizialized)
            {
                throw new Exception("Provider need to be inizialized before used");
            }
            if (!_blocked)
            {
                // Same path as CallBackstackFromNativApp; the two methods differ only in who calls
                // them.
                _navigationprovider.GoToLastView();
            }
        }

    }
}
