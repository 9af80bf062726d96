// Plain stand-ins for the engine's services: Social signs in a local user on the next frame and
// keeps the best reported score per leaderboard in memory, loaded back on the next frame;
// Advertisement shows no ad, it logs the placement; NetworkBehaviour's isLocalPlayer is set by
// whoever spawns the player, as the game's server would. UnityEngine.Audio and
// UnityEngine.SceneManagement only hold what their using lines need.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public enum UserScope
    {
        Global,
        FriendsOnly,
    }

    public enum TimeScope
    {
        Today,
        Week,
        AllTime,
    }

    public enum UserState
    {
        Online,
        Offline,
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
        UserState state { get; }
        void Authenticate(Action<bool> p_callback);
    }

    public interface IScore
    {
        string leaderboardID { get; }
        string userID { get; }
        long value { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        UserScope userScope { get; set; }
        TimeScope timeScope { get; set; }
        string title { get; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> p_callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public string userName { get { return "Player"; } }
            public string id { get { return "1"; } }
            public UserState state { get { return authenticated ? UserState.Online : UserState.Offline; } }

            /// <summary>
            /// Answers on the next frame, as a service would.
            /// </summary>
            public void Authenticate(Action<bool> p_callback)
            {
                s_replies.Add(() =>
                {
                    authenticated = true;
                    p_callback(true);
                });
            }
        }

        private class Score : IScore
        {
            public string leaderboardID { get; set; }
            public string userID { get; set; }
            public long value { get; set; }

            public override string ToString()
            {
                return leaderboardID + ": " + userID + " " + value;
            }
        }

        private class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public UserScope userScope { get; set; }
            public TimeScope timeScope { get; set; }
            public string title { get { return id; } }
            public IScore[] scores { get; private set; } = new IScore[0];

            /// <summary>
            /// Answers on the next frame, as a service would.
            /// </summary>
            public void LoadScores(Action<bool> p_callback)
            {
                s_replies.Add(() =>
                {
                    scores = s_best.TryGetValue(id ?? string.Empty, out Score a_best) ? new IScore[] { a_best } : new IScore[0];
                    p_callback(true);
                });
            }
        }

        private static LocalUser s_user = new LocalUser();
        private static readonly Dictionary<string, Score> s_best = new Dictionary<string, Score>();
        private static readonly List<Action> s_replies = new List<Action>();

        public static ILocalUser localUser { get { return s_user; } }

        public static ILeaderboard CreateLeaderboard()
        {
            return new Leaderboard();
        }

        /// <summary>
        /// Fails before sign-in; keeps the best score of each leaderboard.
        /// </summary>
        public static void ReportScore(long p_score, string p_board, Action<bool> p_callback)
        {
            if (s_user.authenticated && (!s_best.TryGetValue(p_board, out Score a_best) || a_best.value < p_score))
            {
                s_best[p_board] = new Score { leaderboardID = p_board, userID = s_user.id, value = p_score };
            }
            p_callback(s_user.authenticated);
        }

        internal static void Deliver()
        {
            Action[] a_replies = s_replies.ToArray();
            s_replies.Clear();
            Array.ForEach(a_replies, r => r());
        }

        internal static void Reset()
        {
            s_user = new LocalUser();
            s_best.Clear();
            s_replies.Clear();
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        internal static bool s_initialized;

        public static bool isSupported { get { return true; } }

        public static void Initialize(string p_gameId, bool p_testMode)
        {
            s_initialized = true;
        }

        public static void Show()
        {
            Show("video", null);
        }

        /// <summary>
        /// Fails before Initialize; after it, logs the placement and finishes.
        /// </summary>
        public static void Show(string p_placementId, ShowOptions p_options)
        {
            if (s_initialized)
            {
                Debug.Log("Ad shown: " + p_placementId);
            }
            p_options?.resultCallback?.Invoke(s_initialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
