/*
 * Adds local-storage fields to the server project model: a local id, a sync timestamp, and Delete
 * and Pinned flags that raise PropertyChanged only when their value really changes.
 */
using CodexApiClient.Api.Models;
using PhotoApp.Xtra.Storage;
using System;
using System.ComponentModel;

namespace PhotoApp.LocalDatabase.Entry
{
    public class Projekt : Projekte, INotifyPropertyChanged, IEntry
    {
        public long IDProjekt { get; set; }
        /// <summary>
        /// Project number followed by search term. String concatenation treats a null part as
        /// empty, so this is never null.
        /// </summary>
        public string FilterField => PrjNr+Suchbegriff;

        public DateTime LastSyncUpdate { get; set; }
        public bool Delete { get => _Delete; set { if (_Delete != value) { _Delete = value; OnPropertyChanged(nameof(Delete)); } } }
        private bool _Delete;

        public long LocalId => IDProjekt;

        public bool Pinned { get => _Pinned; set { if (_Pinned != value) { _Pinned = value; OnPropertyChanged("Pinned"); } } }
        private bool _Pinned;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
