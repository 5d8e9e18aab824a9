namespace CalneVel.Xtra.Logging
{
    /// <summary>
    /// Every level takes a text with params args, so a call with only text passes an empty array.
    /// Implementations decide how text and args are combined. The levels run from Trace up to Fatal
    /// in order of severity, and callers choose the level that fits the message.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs a trace message
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="args">The arguments.</param>
        void Trace(string text, params object[] args);

        /// <summary>
        /// Logs a debug message
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="args">The arguments.</param>
        void Debug(string text, params object[] args);

        /// <summary>
        /// Logs an informational message
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="args">The arguments.</param>
        void Info(string text, params object[] args);

        /// <summary>
        /// Logs a warning
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="args">The arguments.</param>
        void Warn(string text, params object[] args);

        /// <summary>
        /// Logs an error
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="args">The arguments.</param>
        void Error(string text, params object[] args);

        /// <summary>
        /// Logs a fatal error
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="args">The arguments.</param>
        void Fatal(string text, params object[] args);
    }
}
