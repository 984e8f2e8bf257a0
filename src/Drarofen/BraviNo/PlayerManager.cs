/*
 * Holds the current run's score in memory and keeps the best score, the coin total and the death
 * count in PlayerPrefs. Other scripts reach the most recently awoken instance through Instance,
 * and the leaderboard call hands off to ActionsManager.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace Drarofen.BraviNo
{
    /// <summary>
    /// Keeps the run's score, and the best score, coins and deaths in PlayerPrefs.
    /// </summary>
    public class PlayerManager : MonoBehaviour
    {
        //--------------------------------------------------------------------------
        public static PlayerManager Instance;
        //--------------------------------------------------------------------------

        #region Inspector

        [Tooltip("An interstitial ad is shown on every this many deaths")]
        public int DeathsPerAd = 3;

        #endregion

        int Score;

        void Awake()
        {
            Instance = this;
        }

        public void UpdateScore(int score)
        {
            Score = score;
            // A score equal to the best is not written again. GetInt returns 0 for a missing key,
            // so the first positive score becomes the best.
            if (score > GetHighScore())
                PlayerPrefs.SetInt("HighScore", score);
        }

        public int GetScore()
        {
            return Score;
        }

        public int GetHighScore()
        {
            return PlayerPrefs.GetInt("HighScore");
        }

        public void AddCoins(int coins)
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coins);
        }

        /// <summary>
        /// Called once a death: counts it, and shows an ad on every DeathsPerAd-th.
        /// </summary>
        public void CheckForAd()
        {
            int deaths = PlayerPrefs.GetInt("Deaths") + 1;
            PlayerPrefs.SetInt("Deaths", deaths);
            // With DeathsPerAd = 3, the third, sixth and ninth deaths show an ad. The count is
            // stored, so it carries across sessions. A DeathsPerAd of 0 throws
            // DivideByZeroException.
            if (deaths % DeathsPerAd == 0)
                Advertisement.Show();
        }

        public void ShowLeaderboard()
        {
            ActionsManager.Instance.PostScoreToGoogleLeaderboard();
            ActionsManager.Instance.ShowGooglePlayLeaderboard();
        }
    }
}
