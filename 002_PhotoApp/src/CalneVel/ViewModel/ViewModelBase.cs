using System;
using System.ComponentModel;

namespace CalneVel.ViewModel
{
    /// <summary>
    /// Base of every view model that the navigation provider shows. The provider calls OnEnter
    /// before a view is shown, OnEntered after, OnLeave when another view replaces it, and
    /// OnBackstackCalled for a back call while UseGlobalBackStack is false.
    /// </summary>
    public abstract class ViewModelBase<EViewType> : INotifyPropertyChanged where EViewType : Enum
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void OnEnter(EViewType caller, object param)
        {
        }

        public virtual void OnEntered()
        {
        }

        public virtual void OnLeave(EViewType destination)
        {
        }

        public virtual void OnBackstackCalled()
        {
        }

        /// <summary>
        /// Title shown in the header.
        /// </summary>
        public virtual string DisplayTitel => null;

        public virtual bool CanBackstackCall => true;

        public virtual bool CanRightNavButtonCall => true;

        public virtual bool CanFunctionNavButtonCall => false;

        /// <summary>
        /// False hands back calls to OnBackstackCalled instead of the provider's history.
        /// </summary>
        public virtual bool UseGlobalBackStack => true;

        /// <summary>
        /// A popup is shown over the content instead of replacing it.
        /// </summary>
        public virtual bool IsPopup => false;
    }
}
