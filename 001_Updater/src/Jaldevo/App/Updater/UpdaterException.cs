using System;

namespace Jaldevo.App.Updater
{
    /// <summary>
    /// An error that stops the update; its message is shown to the user.
    /// </summary>
    public class UpdaterException : Exception
    {
        public UpdaterException(string message)
            : base(message)
        {
        }
    }
}
