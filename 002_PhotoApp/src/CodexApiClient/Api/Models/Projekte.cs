namespace CodexApiClient.Api.Models
{
    /// <summary>
    /// A project as the server sends it.
    /// </summary>
    public class Projekte
    {
        /// <summary>
        /// The server's id of the project.
        /// </summary>
        public long Id { get; set; }
        public string PrjNr { get; set; }
        public string Suchbegriff { get; set; }
        public bool? Reparatur { get; set; }
    }
}
