// Stand-in for the game's network server, which is not rebuilt here: it keeps each event raised to it, so
// that the example can print what was sent, and delivers nothing.
using System;
using System.Collections.Generic;

namespace GameNetwork
{
    public record RaisedEvent(Enum Name, Enum Targets, object Action, object[] Content);

    public static class GameServer
    {
        public static readonly List<RaisedEvent> Received = new List<RaisedEvent>();

        public static void RaiseEvent(Enum name, Enum targets, object action, object[] content)
        {
            Received.Add(new RaisedEvent(name, targets, action, content));
        }
    }
}
