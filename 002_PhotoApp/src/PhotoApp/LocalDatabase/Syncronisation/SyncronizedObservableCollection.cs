/*
 * Keeps an observable list of entries in step with local storage. The constructor loads every
 * stored item; afterwards Add, Remove and RemoveRange also create or delete the stored record.
 * Each added entry's PropertyChanged is subscribed, so a property change saves that entry and
 * raises OnItemChanged. Views read ViewCollection, a sorted copy without deleted entries, narrowed
 * by the current filter, and each change raises ViewChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace PhotoApp.LocalDatabase.Syncronisation
{
    public class SyncronizedObservableCollection<T> : ObservableCollection<T>
        where T : Entry.IEntry
    {
        private readonly LocalEntry<T> _entryService;
        /// <summary>
        /// False while the constructor loads stored items, so those items are not written back and
        /// their changes are not saved until loading ends.
        /// </summary>
        private bool _inizialized = false;
        private string filter = string.Empty;
        private readonly object filter_lock = new object();
        private readonly object addRemove_lock = new object();
        private Func<T> _order;

        public event ItemChangedEventHandler OnItemChanged;
        public delegate void ItemChangedEventHandler(object item);
        public event ViewChangedEventHandler ViewChanged;
        public delegate void ViewChangedEventHandler();

        public static CalneVel.Xtra.Logging.ILogger Logger = DependencyService.Get<CalneVel.Xtra.Logging.ILogManager>().GetLog();

        public SyncronizedObservableCollection() : base()
        {
            _entryService = new LocalEntry<T>();
            foreach (var d in _entryService.ReadAllItems())
            {
                Add(d);
            }
            _inizialized = true;
            OnPropertyChanged(nameof(ViewCollection));
        }
        /// <summary>
        /// The filter is stored upper-cased. A null value makes ToUpper throw; the exception is
        /// logged and the previous filter stays.
        /// </summary>
        public void FilterView(string value)
        {
            lock (filter_lock)
            {
                try
                {
                    filter = value.ToUpper();
                    OnPropertyChanged(nameof(ViewCollection));
                    return;
                }
                catch(Exception ex)
                {
                    Logger.Error("SyncronizedObservableCollection FilterView ", ex);
                }
            }
        }
        public IEnumerable<T> ViewCollection
        {
            get
            {
                lock (filter_lock)
                {
                    try
                    {
                        // Example: filter 'AB' matches FilterField 'xab12' because both sides are
                        // upper-cased. Results are ordered by LocalId and copied into a new list.
                        if (string.IsNullOrEmpty(filter))
                            return Items.Where(x => ! x.Delete).OrderBy(x => x.LocalId).ToList();
                        else
                            return Items.Where(y => y.FilterField != null && y.FilterField.ToUpper().Contains(filter) && ! y.Delete).OrderBy(x => x.LocalId).ToList();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("SyncronizedObservableCollection ViewCollection ", ex);
                    }
                }
                // Reached only after an exception inside the lock: falls back to the unfiltered
                // list, or to null if that also fails.
                try
                {
                    return Items.Where(x => !x.Delete).OrderBy(x => x.LocalId).ToList();
                }
                catch 
                {

                }
                return null;
            }
        }
        /// <summary>
        /// Returns the live list, deleted entries included. The lock covers only handing it out,
        /// not later enumeration.
        /// </summary>
        public IEnumerable<T> FullViewCollection
        {
            get
            {
                lock(filter_lock)
                {
                    return Items;
                }
            }
        }
        /// <summary>
        /// Declared with new, so calls through a base-class reference skip storage and event
        /// subscription.
        /// </summary>
        public new void Add(T entry)
        {
            lock (addRemove_lock)
            {
                entry.PropertyChanged += EntryPropertyChanged;
                if (_inizialized)
                {
                    _entryService.CreateItem(entry); 
                }
                base.Add(entry);
                OnPropertyChanged(nameof(ViewCollection));
            }
        }
        public new void Remove(T entry)
        {
            lock (addRemove_lock)
            {
                entry.PropertyChanged -= EntryPropertyChanged;
                _entryService.DeleteItem(entry.LocalId);
                base.Remove(entry);
                OnPropertyChanged(nameof(ViewCollection));
            }
        }
        public void RemoveRange(List<T> entrys)
        {
            lock (addRemove_lock)
            {
                foreach (var entry in entrys)
                {
                    entry.PropertyChanged -= EntryPropertyChanged;
                    _entryService.DeleteItem(entry.LocalId);
                    base.Remove(entry);
                }
                OnPropertyChanged(nameof(ViewCollection));
            }
        }
        /// <summary>
        /// Saves only after initialization, but refreshes the view in every case.
        /// </summary>
        private void EntryPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_inizialized)
            {
                _entryService.UpdateItem((T)sender);
                OnItemChanged?.Invoke(sender);
            }
            OnPropertyChanged(nameof(ViewCollection));
        }
        /// <summary>
        /// Saves without raising OnItemChanged or view events; the cast throws if entry is not a T.
        /// </summary>
        public void DoSaveOnly(object entry)
        {
            if (_inizialized)
            {
                _entryService.UpdateItem((T)entry);
            }
        }
        /// <summary>
        /// Reads the stored record, not the list, and returns null when no record has this id.
        /// </summary>
        public DateTime? Synced(long id)
        {
            var it = _entryService.ReadItem(id);
            if (it == null)
                return null;
            return it.LastSyncUpdate;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (propertyName.Equals(nameof(ViewCollection)))
            {
                ViewChanged?.Invoke();
            }
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Separate from the base class's PropertyChanged; only handlers attached to this type's
        /// event receive these notifications.
        /// </summary>
        public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
