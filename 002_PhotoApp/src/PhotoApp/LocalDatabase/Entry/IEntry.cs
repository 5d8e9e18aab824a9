/*
 * Contract for local database entries: a sync timestamp, filter text, a delete flag, a read-only
 * local id, and change events.
 */
using System;
using System.ComponentModel;

namespace PhotoApp.LocalDatabase.Entry
{
    public interface IEntry
    {
        DateTime LastSyncUpdate { get; set; }
        string FilterField { get; }
        bool Delete { get; set; }
        long LocalId { get; }
        event PropertyChangedEventHandler PropertyChanged;
    }
}
