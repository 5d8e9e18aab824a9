using System;

namespace CodexApiClient.Api.Models
{
    /// <summary>
    /// A photo or voice note as it is sent to the server.
    /// </summary>
    public class ProjektItem
    {
        public string Textnote { get; set; }
        public ProjektItemType Itemtype { get; set; }
        public byte[] Data { get; set; }
        public Geography.Point Location { get; set; }
        public DateTime Creationtime { get; set; }
        public bool Repair { get; set; }
        public string ProjektNr { get; set; }
        public byte[] VoicenoteData { get; set; }
    }
}
