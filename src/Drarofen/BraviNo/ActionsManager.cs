/*
 * Keeps one persistent ActionsManager for menu actions: Android sharing, opening the store link to
 * rate, and leaderboard calls. Awake keeps the first instance and destroys later copies. It also
 * keeps that instance across scene loads and signs the local user in through GooglePlayWrapper, so
 * sign-in runs once. Sharing waits for the end of a frame, then builds an Android send intent and
 * opens a chooser over the current activity. The intent uses the share message as the subject and
 * the Play Store link as the text. GooglePlayWrapper passes leaderboard display and score posting
 * to Unity's Social API under one fixed leaderboard id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Drarofen.BraviNo
{
    public class ActionsManager : MonoBehaviour
    {
        //--------------------------------------------------------------------------
        public static ActionsManager Instance;
        //--------------------------------------------------------------------------

        #region Inspector

        [Tooltip("The play store link")]
        public string PlayStoreShareLink;
        [Tooltip("The AppStore share link")]
        public string AppstoreShareLink;
        [Tooltip("The Message which is to be displayed when shared")]
        public string ShareMessage;

        #endregion

        // Use this for initialization
        void Awake()
        {
            // A second copy, such as one in a scene that is loaded again, destroys itself at once,
            // so Instance keeps pointing at the first one.
            if (Instance)
                DestroyImmediate(gameObject);
            else
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                GooglePlayWrapper.InitializeServices();
            }
        }

        public void AndroidShare()
        {
            Debug.Log("Share icon clicked");
            StartCoroutine(ShareAndroidText());
        }

        IEnumerator ShareAndroidText()
        {
            // The intent is built only after the current frame has finished drawing.
            yield return new WaitForEndOfFrame();

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), ShareMessage);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), PlayStoreShareLink);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
            currentActivity.Call("startActivity", jChooser); 
        }

        public void RateUs()
        {
            // Rating opens the same Play Store link that sharing sends as text.
            Application.OpenURL(PlayStoreShareLink);
        }

        public void ShowGooglePlayLeaderboard()
        {
            GooglePlayWrapper.ShowLeaderboard();
        }

        public void PostScoreToGoogleLeaderboard()
        {
            GooglePlayWrapper.PostScoreToLeaderboard();
        }
    }

    /// <summary>
    /// Leaderboard calls go through this static wrapper, to Google Play Games by Unity's Social API.
    /// </summary>
    public static class GooglePlayWrapper
    {
        const string LeaderboardId = "leaderboard_best_distance";

        public static void InitializeServices()
        {
            Social.localUser.Authenticate(success => Debug.Log("Signed in: " + success));
        }

        public static void ShowLeaderboard()
        {
            Social.ShowLeaderboardUI();
        }

        public static void PostScoreToLeaderboard()
        {
            // Reports the stored high score, not the current run's score, and only logs whether
            // the post succeeded.
            Social.ReportScore(PlayerManager.Instance.GetHighScore(), LeaderboardId, success => Debug.Log("Score posted: " + success));
        }
    }
}
