using System;
using System.Collections.Generic;

namespace Alnotor.Marcyronia
{
    /// <summary>
    /// SUZ client tokens shared by all service instances, kept per (auth url, connection id) with the
    /// time they were issued and whether the connection was pinged with them.
    /// </summary>
    public static class TokenStorage
    {
        private class Entry
        {
            public string Token;
            public DateTime IssueTime;
            public bool PingExecuted;
        }

        private static readonly Dictionary<string, Entry> _tokens = new Dictionary<string, Entry>();
        private static readonly object _sync = new object();

        private static string Key(string authUrl, string connectionId)
        {
            return authUrl + "|" + connectionId;
        }

        public static void SetTokenFor(string authUrl, string connectionId, string token)
        {
            lock (_sync)
                _tokens[Key(authUrl, connectionId)] = new Entry { Token = token, IssueTime = DateTime.Now };
        }

        public static string GetToken(string authUrl, string connectionId)
        {
            lock (_sync)
                return _tokens.TryGetValue(Key(authUrl, connectionId), out var e) ? e.Token : null;
        }

        public static DateTime GetTokenIssueTime(string authUrl, string connectionId)
        {
            lock (_sync)
                return _tokens.TryGetValue(Key(authUrl, connectionId), out var e) ? e.IssueTime : DateTime.MinValue;
        }

        public static void ResetToken(string authUrl, string connectionId)
        {
            lock (_sync)
                _tokens.Remove(Key(authUrl, connectionId));
        }

        public static void SetPingExecuted(string authUrl, string connectionId, bool executed)
        {
            lock (_sync)
                if (_tokens.TryGetValue(Key(authUrl, connectionId), out var e))
                    e.PingExecuted = executed;
        }
    }
}
