// Stand-in for Unity's Social API as Google Play Games serves it, which can't be had here: the
// local user's sign-in succeeds and the leaderboards are kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        static readonly Dictionary<string, long> Boards = new Dictionary<string, long>();
        public static readonly LocalUser localUser = new LocalUser();

        /// <summary>
        /// Keeps the best score reported under each board id, once the local user is signed in.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
                Boards[board] = Math.Max(score, Boards.GetValueOrDefault(board));
            callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (var board in Boards)
                Debug.Log("Leaderboard " + board.Key + ": " + board.Value);
        }
    }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
