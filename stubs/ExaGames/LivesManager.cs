// Replacement for the lives plug-in: lives kept in PlayerPrefs, one back per set number of minutes of real time.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace ExaGames.Common
{
    public class LivesManager : MonoBehaviour
    {
        const string MaxLivesKey = "ExaGames.Common.MaxLives";
        const string LivesKey = "ExaGames.Common.Lives";
        /// <summary>
        /// When the next life comes back, as DateTime.ToString(), while below the maximum.
        /// </summary>
        const string NextLifeKey = "ExaGames.Common.NextLifeTime";

        [Tooltip("Minutes of real time for one life to come back")]
        public float MinutesToRecover = 30;
        [Tooltip("Invoked when the number of lives changes (and once at first)")]
        public UnityEvent LivesChanged = new UnityEvent();
        [Tooltip("Invoked when RemainingTimeString changes (and once at first)")]
        public UnityEvent RemainingTimeChanged = new UnityEvent();

        int shownLives = -1;
        string shownTime;

        /// <summary>
        /// The maximum, which GameManager.Awake writes; 5 until it does.
        /// </summary>
        int MaxLives
        {
            get { return PlayerPrefs.HasKey(MaxLivesKey) ? PlayerPrefs.GetInt(MaxLivesKey) : 5; }
        }

        /// <summary>
        /// The stored lives; full when none are stored.
        /// </summary>
        int StoredLives
        {
            get { return PlayerPrefs.HasKey(LivesKey) ? PlayerPrefs.GetInt(LivesKey) : MaxLives; }
        }

        DateTime NextLifeTime
        {
            get { return DateTime.Parse(PlayerPrefs.GetString(NextLifeKey)); }
            set { PlayerPrefs.SetString(NextLifeKey, value.ToString()); }
        }

        public int Lives
        {
            get
            {
                Refresh();
                return StoredLives;
            }
        }

        public bool HasMaxLives
        {
            get { return Lives >= MaxLives; }
        }

        /// <summary>
        /// "mm:ss" to the next life; empty at the maximum.
        /// </summary>
        public string RemainingTimeString
        {
            get
            {
                Refresh();
                return RemainingTime();
            }
        }

        void Update()
        {
            Refresh();
        }

        /// <summary>
        /// Takes a life, if any is left; the recovery timer starts when the lives were full.
        /// </summary>
        public void ConsumeLife()
        {
            int lives = Lives;
            if (lives <= 0)
            {
                return;
            }
            if (lives >= MaxLives)
            {
                NextLifeTime = DateTime.Now.AddMinutes(MinutesToRecover);
            }
            PlayerPrefs.SetInt(LivesKey, lives - 1);
            Refresh();
        }

        /// <summary>
        /// Gives a life, not past the maximum.
        /// </summary>
        public void GiveOneLife()
        {
            int lives = Lives;
            if (lives < MaxLives)
            {
                PlayerPrefs.SetInt(LivesKey, lives + 1);
                Refresh();
            }
        }

        /// <summary>
        /// Brings back the lives whose time has come, then invokes the events for what changed since last shown.
        /// </summary>
        void Refresh()
        {
            int lives = StoredLives;
            if (lives < MaxLives && DateTime.Now >= NextLifeTime)
            {
                DateTime next = NextLifeTime;
                while (lives < MaxLives && DateTime.Now >= next)
                {
                    lives++;
                    next = next.AddMinutes(MinutesToRecover);
                }
                PlayerPrefs.SetInt(LivesKey, lives);
                NextLifeTime = next;
            }
            if (lives != shownLives)
            {
                shownLives = lives;
                LivesChanged.Invoke();
            }
            string time = RemainingTime();
            if (time != shownTime)
            {
                shownTime = time;
                RemainingTimeChanged.Invoke();
            }
        }

        string RemainingTime()
        {
            if (StoredLives >= MaxLives)
            {
                return "";
            }
            int seconds = Math.Max(0, (int)Math.Ceiling((NextLifeTime - DateTime.Now).TotalSeconds));
            return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        }
    }
}
