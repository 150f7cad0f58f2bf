// Stand-in for the adf ranking service (device leaderboards): keeps the best score per board and logs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace adf
{
    public static class RankingManager
    {
        private static readonly Dictionary<string, long> _boards = new Dictionary<string, long>();

        public static void Login(Action<bool> callback)
        {
            Debug.Log("Ranking: login (local stand-in)");
            if (callback != null) callback(true);
        }

        public static void ReportScore(string board, long score, Action<bool> callback)
        {
            long best;
            if (!_boards.TryGetValue(board, out best) || score > best) _boards[board] = score;
            Debug.Log("Ranking: report " + board + " = " + score + " (best " + _boards[board] + ")");
            if (callback != null) callback(true);
        }

        public static void ShowLeaderboard()
        {
            Debug.Log("Ranking: leaderboard (" + _boards.Count + " boards)");
            foreach (var board in _boards) Debug.Log("Ranking: " + board.Key + " = " + board.Value);
        }
    }
}
