/*
 * Moves between a fixed set of XView pages keyed by an enum value and keeps a list of earlier page
 * types as the back history. Initialize supplies the pages and Start shows the entry page. Each
 * ShowView calls OnLeave on the current view model and OnEnter on the target, then swaps the
 * current view and raises ShowPopUp or ShowContent depending on IsPopup. After that it calls
 * OnEntered. GoToLastView walks the history back and closes popups without showing the page
 * underneath again. Dialogs, loading indicators, action sheets and the side bar are only raised as
 * events for subscribers to handle.
 */
using CalneVel.Xtra.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CalneVel.Navigation
{

    public class Provider<EViewType> where EViewType : Enum
    {
        /// <summary>
        /// Resolved through DependencyService when this closed generic type is first initialized,
        /// so an ILogManager must already be registered at that point.
        /// </summary>
        public static ILogger Logger = DependencyService.Get<ILogManager>().GetLog();

        /// <summary>
        /// Null until the first ShowView, so CurrentViewType throws a NullReferenceException before
        /// Start.
        /// </summary>
        private XView<EViewType> current_view = null;

        /// <summary>
        /// Page types, oldest first; each forward ShowView appends the page it leaves, so the same
        /// type can appear several times.
        /// </summary>
        private List<EViewType> view_history = new List<EViewType>();

        /// <summary>
        /// ShowView looks pages up with Single, so the list must hold exactly one page per enum
        /// value that is navigated to.
        /// </summary>
        private List<XView<EViewType>> views = new List<XView<EViewType>>();

        private bool backstackLocked = false;

        private EViewType _entrytype;

        public EViewType CurrentViewType { get { return this.current_view.Type; } }

        //Event declarations
        public delegate void AskUserEventHandler(string title, string msg, string ok, string cancel, EViewType destination, Object param);
        public event AskUserEventHandler AskUser;

        public delegate void ShowContentEventHandler(XView<EViewType> content, TransitionDirection direction);
        /// <summary>
        /// Raised by ShowView only for pages whose view model is not a popup, together with the
        /// requested transition.
        /// </summary>
        public event ShowContentEventHandler ShowContent;

        public delegate Task<bool> ShowMessageEventHandler(String title, String msg, String cancel, String ok);
        /// <summary>
        /// CreateMessage awaits this and returns its bool result.
        /// </summary>
        public event ShowMessageEventHandler ShowMessage;

        public delegate void ShowHideLoadingEventHandler(string msg, Boolean show);
        /// <summary>
        /// ShowLoading raises this with the message and true; HideLoading raises it with an empty
        /// message and false.
        /// </summary>
        public event ShowHideLoadingEventHandler ShowHideLoading;

        public delegate void ShowPopUpEventHandler(XView<EViewType> content);
        /// <summary>
        /// Carries the popup page to overlay, or null when ClosePopUp removes it.
        /// </summary>
        public event ShowPopUpEventHandler ShowPopUp;

        public delegate void BackstackCallEventHandler();
        public event BackstackCallEventHandler BackstackCall;

        public delegate void OpenSideBarEventHandler();
        public event OpenSideBarEventHandler OpenSideBar;

        public delegate void CloseSideBarEventHandler();
        public event CloseSideBarEventHandler CloseSideBar;

        public delegate Task<string> DisplayPopSheetEventHanlder(string title, string destruct, string cancel, params string[] options);
        /// <summary>
        /// CreateActionSheet invokes this without a null check, so a subscriber must be attached
        /// before it is called.
        /// </summary>
        public event DisplayPopSheetEventHanlder DisplayPopSheet;

        /// <summary>
        /// Stores the caller's list as it is, and must run before Start because every lookup in
        /// ShowView searches this list.
        /// </summary>
        public virtual void Initialize(List<XView<EViewType>> appPages)
        {
            this.views = appPages;
        }

        public virtual void Start(EViewType entrypoint)
        {
            _entrytype = entrypoint;
            // current_view is still null here, so nothing is pushed to the history and the entry
            // page gets its own type as the source.
            this.ShowView(entrypoint, null, TransitionDirection.None);
        }

        public void ShowView(EViewType type, Object param, TransitionDirection transition)
        {
            ShowView(type, param, false, transition);
        }

        public void ShowView(EViewType type, Object param, bool ignoreBackstak, TransitionDirection transition)
        {
            try
            {
                // Validates first: Single throws when the type has no page or more than one, and
                // the catch logs this before any state changes. An exception from a view model
                // callback further down is also only logged, and any history entry already added
                // stays.
                this.views.Single(x => x.Type.Equals(type));
                // Forward navigation pushes the page being left; GoToLastView passes
                // ignoreBackstak true so that going back does not push again.
                if (this.current_view != null && !ignoreBackstak) this.view_history.Add(this.current_view.Type);

                if (this.current_view != null)
                {
                    // OnLeave is told the destination type.
                    this.current_view.ViewModel.OnLeave(this.views.Where(x => x.Type.Equals(type)).Single().Type);
                }

                if (this.current_view == null)
                {
                    this.current_view = this.views.Where(x => x.Type.Equals(type)).Single();
                    // On the first page there is no predecessor, so OnEnter gets the target's own
                    // type and null, and param is dropped.
                    this.current_view.ViewModel.OnEnter(type, null);
                }
                else
                {
                    // OnEnter runs before current_view is swapped, so it receives the page being
                    // left. Example: on A, ShowView(B, p) makes history [A], calls A.OnLeave(B),
                    // then B.OnEnter(A, p), and current becomes B.
                    this.views.Single(x => x.Type.Equals(type)).ViewModel.OnEnter(this.current_view != null ? this.current_view.Type : _entrytype, param);
                    this.current_view = this.views.Single(x => x.Type.Equals(type));
                }

                // Display as overlay if the view is a popup
                if (this.current_view.ViewModel.IsPopup)
                {
                    // For popups only ShowPopUp is raised, and the transition argument is not
                    // used.
                    ShowPopUp?.Invoke(this.current_view);
                }
                else
                {
                    this.ShowContent?.Invoke(this.current_view, transition);
                }

                // Runs after the synchronous event handlers above have returned.
                this.current_view.ViewModel.OnEntered();
            }
            catch (Exception e)
            {
                Logger.Error("Navigation ShowView ", e);
            }
        }

        public Task<string> CreateActionSheet (string title, string destruct, string cancel, params string[] options)
        {
            return DisplayPopSheet.Invoke(title, destruct, cancel, options);
        }

        /// <summary>
        /// An empty history makes view_history.Last() throw, and the catch only logs it.
        /// </summary>
        public void GoToLastView(Object parameter = null)
        {
            try
            {
                // Pages that set UseGlobalBackStack to false handle back themselves through
                // OnBackstackCalled, and the history is left untouched.
                if (current_view.ViewModel.UseGlobalBackStack)
                {
                    if (this.current_view.ViewModel.IsPopup == true)
                    {
                        // A popup is closed; the view below becomes current again without being
                        // shown anew, and its entry leaves the history.
                        this.current_view.ViewModel.OnLeave(this.current_view.Type);
                        this.ClosePopUp();
                        // Kept so that OnEnter below can tell the page underneath which popup it
                        // is returning from.
                        XView<EViewType> closedPopup = this.current_view;
                        this.current_view = this.views.Single(x => x.Type.Equals(this.view_history.Last()));
                        PopFromBackstack();
                        this.current_view.ViewModel.OnEnter(closedPopup.Type, null);
                    }
                    else
                    {

                        // With a parameter the return has no transition and the parameter reaches
                        // OnEnter; without one the LeftFromBack transition is used.
                        if (parameter != null) ShowView(view_history.Last(), parameter, true, TransitionDirection.None);
                        else ShowView(view_history.Last(), null, true, TransitionDirection.LeftFromBack);
                        // Drops the entry that was just shown. Example: on C with history [A, B],
                        // going back shows B and leaves [A].
                        this.view_history = view_history.Take(view_history.Count() - 1).ToList();
                    }
                }
                else
                {
                    current_view.ViewModel.OnBackstackCalled();
                }
            }
            catch (Exception e)
            {
                Logger.Error("Navigation GoToLastView ", e);
            }
        }

        public void ClosePopUp()
        {
            // Only asks the subscriber to remove the overlay; current_view and the history are not
            // changed here.
            ShowPopUp?.Invoke(null);
        }

        public void OpenPopup()
        {

        }

        public void ShowLoading(String message)
        {
            ShowHideLoading?.Invoke(message, true);
        }

        public void HideLoading()
        {
            ShowHideLoading?.Invoke("", false);
        }

        public Task<bool> CreateMessage (String message, String title, String btCancelTxt)
        {
           // Passes null as the accept text.
           return CreateMessage(message, title, btCancelTxt, null);
        }

        /// <summary>
        /// Reorders the arguments into the event's title-first order. Without a subscriber it
        /// returns true.
        /// </summary>
        public async Task<bool> CreateMessage(String message, String title, string btCancelTxt, string btAccepptTxt)
        {
            if (ShowMessage != null)
            {
               return await ShowMessage.Invoke(title, message, btCancelTxt, btAccepptTxt) ;
            }
            else
            {
                return true;
            }
        }

        public void PopFromBackstack()
        {
            // On an empty history Take(-1) yields an empty list, so this does not throw.
            view_history = view_history.Take(view_history.Count() - 1).ToList();
        }

        public void PopFromBackstack(EViewType type)
        {
            // Removes every occurrence of the type, not only the last one.
            this.view_history.RemoveAll(x => x.Equals(type));
        }

        public void ClearBackstack()
        {
            // After this, GoToLastView from the current page has no target.
            this.view_history = new List<EViewType>();
        }

        public void ShowSideBar()
        {
            if (this.OpenSideBar != null)
            {
                this.OpenSideBar.Invoke();
            }
        }

        public void QuitSideBar()
        {
            if (this.CloseSideBar != null)
            {
                this.CloseSideBar.Invoke();
            }
        }

    }
}
