using System.Runtime.CompilerServices;

namespace CalneVel.Xtra.Logging
{
    /// <summary>
    /// The compiler fills in the caller path, so callers pass nothing.
    /// </summary>
    public interface ILogManager
    {
        /// <summary>
        /// Gets the log for the calling source file
        /// </summary>
        ILogger GetLog([CallerFilePath] string callerFilePath = "");
    }
}
