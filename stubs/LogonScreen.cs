using System;
using System.Collections.Generic;

/// <summary>
/// Stand-in for the logon screen that loads credential providers: it hands out connections and,
/// when a test or the example tells it to, advises, unadvises or closes each connected provider
/// through the callbacks that its callback manager listens with.
/// </summary>
public static class LogonScreen
{
    private static readonly Dictionary<int, Action[]> connections = new Dictionary<int, Action[]>();
    private static int lastConnection;

    public static int Connect()
    {
        lock (connections)
        {
            connections[++lastConnection] = null;
            return lastConnection;
        }
    }

    public static void Disconnect(int connection)
    {
        lock (connections)
            connections.Remove(connection);
    }

    // Callbacks for advise, unadvise and close; null stops them.
    public static void Listen(int connection, Action[] callbacks)
    {
        lock (connections)
            if (connections.ContainsKey(connection))
                connections[connection] = callbacks;
    }

    public static void Advise() => Send(0);

    public static void UnAdvise() => Send(1);

    public static void Close() => Send(2);

    private static void Send(int callback)
    {
        List<Action[]> listening;
        lock (connections)
            listening = new List<Action[]>(connections.Values);
        foreach (Action[] callbacks in listening)
            callbacks?[callback]();
    }
}
