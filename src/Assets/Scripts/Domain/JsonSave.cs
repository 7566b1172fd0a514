/*
 * Holds the player's progress, stock, settings and cloud-save state in one save object, with small
 * helpers that change hints, read unlimited lives and set the cloud timestamp.
 */
using System;
using System.Collections.Generic;
using Platform.SavedGame;
using View.Challenge;

namespace Assets.Scripts.Domain
{
    /// <summary>
    /// The player's save. A fresh install starts from these values.
    /// </summary>
    public class JsonSave : ISave
    {
        /// <summary>
        /// Level names as Settings.GetLevelName gives them, such as "level1_1"; a win adds each one
        /// once.
        /// </summary>
        public List<string> completed = new List<string>();
        public int currentM3Puzzle = 1;
        public int lives = 5;
        public int hints;
        public int coins;
        public int pickaxes;
        public int purchases;
        public int playedM3Games;
        public Dictionary<string, int> Boosters = new Dictionary<string, int>();
        public DateTime unlimitedLivesTillDate;
        public DateTime lastDLSDate;
        /// <summary>
        /// Walkthrough steps opened per level name; HighlightSolutionStep reads it by indexer, so
        /// the level's key must be present first.
        /// </summary>
        public Dictionary<string, int> solutionOnLevels = new Dictionary<string, int>();
        public int bunldeVersionCode;
        public bool isMusicOff;
        public bool isSoundOff;
        public bool isNotificationsOff;
        public JsonChallenge CurrentChallenge;
        public DateTime lastCrownChallengeDate;
        public List<string> Events = new List<string>();
        public DateTime cloudTimestamp;
        /// <summary>
        /// Per level name, the {x, y} points whose cats GridBuilder turns into fixed cats.
        /// </summary>
        public Dictionary<string, SleepyList> sleepyLists = new Dictionary<string, SleepyList>();

        public long Version { get; set; }

        public bool IsCloudSaveEnabled { get; set; }

        public void AddHints(int amount)
        {
            hints += amount;
        }

        /// <summary>
        /// With enough hints, takes them and runs the callback; else nothing is spent.
        /// </summary>
        public void TrySpendHints(int amount, Action onSpent)
        {
            // An equal count is enough: 3 hints spending 3 leaves 0 and runs the callback.
            if (hints < amount) return;
            hints -= amount;
            onSpent();
        }

        public double UnlimitedLivesSecondsLeft()
        {
            // Negative once the date has passed; compared with UtcNow, so the date is kept in UTC.
            return (unlimitedLivesTillDate - DateTime.UtcNow).TotalSeconds;
        }

        public void SetCloudTimestamp(DateTime timestamp)
        {
            cloudTimestamp = timestamp;
        }
    }
}
