namespace CodexApiClient.Api.Models
{
    /// <summary>
    /// The server's answer on the licence of a device: Info tells what it holds for it.
    /// </summary>
    public class RegistrierungStatus
    {
        public bool Active { get; set; }
        public string Info { get; set; }
    }

    /// <summary>
    /// Configuration that the server hands to the app.
    /// </summary>
    public class Konfiguration
    {
    }
}
