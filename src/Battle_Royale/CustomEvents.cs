using GameNetwork;

namespace Battle_Royale
{
    /// <summary>
    /// The game's network events.
    /// </summary>
    public static class CustomEvents
    {
        public enum EventName
        {
            UseGrenade
        }

        public enum SendingTargets
        {
            ToAll
        }

        public static class EventDispatcher
        {
            /// <summary>
            /// Hands the event to the game's network server for the targets.
            /// </summary>
            public static void Send(EventName name, SendingTargets targets, object action, object[] content)
            {
                GameServer.RaiseEvent(name, targets, action, content);
            }
        }
    }
}
