using System;

namespace Battle_Royale
{
    public static class EventHandlerExtensions
    {
        /// <summary>
        /// Raises the event when anyone listens.
        /// </summary>
        public static void SafeRaise(this EventHandler handler, object sender, EventArgs e)
        {
            handler?.Invoke(sender, e);
        }
    }
}
