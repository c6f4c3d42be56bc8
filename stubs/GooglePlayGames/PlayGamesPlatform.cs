// Stand-in for the sign-in and leaderboard service: a silent sign-in fails, an interactive one succeeds.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        /// <summary>
        /// The platform, signed out until an interactive sign-in.
        /// </summary>
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        public readonly PlayGamesLocalUser localUser = new PlayGamesLocalUser();

        /// <summary>
        /// Each board's best score.
        /// </summary>
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        /// <summary>
        /// Signs out and forgets the scores, for tests.
        /// </summary>
        public static void Reset()
        {
            Instance = new PlayGamesPlatform();
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static void Activate()
        {
        }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            localUser.authenticated = localUser.authenticated || !silent;
            callback(localUser.authenticated);
        }

        /// <summary>
        /// Logs each board with its best score.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboard shown");
            foreach (KeyValuePair<string, long> board in bestScores)
            {
                Debug.Log("Leaderboard " + board.Key + ": " + board.Value);
            }
        }

        /// <summary>
        /// Keeps the board's best score and answers true while signed in; answers false when not.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated && (!bestScores.ContainsKey(board) || bestScores[board] < score))
            {
                bestScores[board] = score;
            }
            callback(localUser.authenticated);
        }
    }

    public class PlayGamesLocalUser
    {
        public bool authenticated;
    }
}
