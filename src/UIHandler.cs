/*
 * Starts Firebase when the game starts and logs what it receives. If the dependency check fails,
 * it asks Firebase to fix the dependencies and checks again inside the task continuation. Once
 * dependencies are available, it enables analytics, sets user properties, attaches the message and
 * token handlers, subscribes to the topic, and logs a fixed series of analytics events. Received
 * messages and tokens pass through DebugLog, which writes to the Unity console and keeps a rolling
 * buffer. OnDestroy detaches both handlers. The display methods and OnGUI have empty bodies, so
 * nothing is drawn on screen.
 */
using System;
using System.Collections.Generic;
using Firebase;
using UnityEngine;
using Firebase.Analytics;
using Firebase.Messaging;

public class UIHandler : MonoBehaviour
{
    public GUISkin fb_GUISkin;

    /// <summary>
    /// Largest number of characters logText may hold after DebugLog trims it.
    /// </summary>
    const int kMaxLogSize = 16382;

    Vector2 controlsScrollViewVector = Vector2.zero;
    Vector2 scrollViewVector = Vector2.zero;
    private bool UIEnabled = true;
    private string logText = String.Empty;

    string topic = "TestTopic";

    /// <summary>
    /// Holds a non-available value until Start stores the result of the real check.
    /// </summary>
    Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

    // Start is called before the first frame update
    void Start()
    {
        // When the check fails, the fix runs asynchronously and setup happens in its continuation.
        dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
        // Both branches run the same sequence, and in each one the handlers are attached before
        // the topic subscription.
        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
                // The check runs again because the fix may not succeed; if dependencies are still
                // unavailable, nothing is set up and nothing is logged.
                dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                
                if (dependencyStatus == Firebase.DependencyStatus.Available)
                {
                    InitializeFirebase();
                    Firebase.Messaging.FirebaseMessaging.MessageReceived += OnMessageReceived;
                    Firebase.Messaging.FirebaseMessaging.TokenReceived += OnTokenReceived;
                    Firebase.Messaging.FirebaseMessaging.Subscribe(topic);
                    AnalyticsLogin();
                    AnalyticsProgress();
                    AnalyticsScore();
                    AnalyticsGroupJoin();
                    AnalyticsLevelUp();
                }
               
            });
        }
        else
        {
            InitializeFirebase();
            Firebase.Messaging.FirebaseMessaging.MessageReceived += OnMessageReceived;
            Firebase.Messaging.FirebaseMessaging.TokenReceived += OnTokenReceived;

            Firebase.Messaging.FirebaseMessaging.Subscribe(topic);


            AnalyticsLogin();
            AnalyticsProgress();
            AnalyticsScore();
            AnalyticsGroupJoin();
            AnalyticsLevelUp();

            

        }
    }


    // Handle initialization of the necessary firebase modules:
    void InitializeFirebase()
    {
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        FirebaseAnalytics.SetUserProperty(
            FirebaseAnalytics.UserPropertySignUpMethod,
            "Google");
        // Set the user ID.
        FirebaseAnalytics.SetUserId("YOUR_USER_ID");
        
    }
    
    public void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        // Notification can be null when a message carries only data, so title and body are read
        // only when it is present.
        if (e.Message.Notification != null)
        {
            DebugLog("title: " + e.Message.Notification.Title);
            DebugLog("body: " + e.Message.Notification.Body);
        }
        // The data pairs are logged only when the sender string is non-empty.
        if (e.Message.From.Length > 0)
        {
            DebugLog("from: " + e.Message.From);
            if (e.Message.Data.Count > 0)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, string> iter in
                         e.Message.Data)
                {
                    DebugLog(iter.Key + ": " + iter.Value);
                }
            }
        }
        
    }

    public void OnDestroy()
    {
        // Removes the handlers added in Start so the static Firebase events stop calling this
        // destroyed component.
        Firebase.Messaging.FirebaseMessaging.MessageReceived -= OnMessageReceived;
        Firebase.Messaging.FirebaseMessaging.TokenReceived -= OnTokenReceived;
    }

    public void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        DebugLog("Received Registration Token: " + token.Token);
    }

    public void AnalyticsLogin()
    {

        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
    }
    public void AnalyticsProgress()
    {

        FirebaseAnalytics.LogEvent("progress", "percent", 0.4f);
    }
    public void AnalyticsScore()
    {
        DebugLog("Logging a post-score event.");
        // Sends a post-score event whose score parameter is the integer 42.
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore, FirebaseAnalytics.ParameterScore, 42);

    }
    public void AnalyticsGroupJoin()
    {
        FirebaseAnalytics.LogEvent(
      FirebaseAnalytics.EventJoinGroup,
      FirebaseAnalytics.ParameterGroupId,
      "spoon_welders");
    }
    public void AnalyticsLevelUp()
    {
        // Sends a level-up event with three typed parameters: a long level, a string character,
        // and a float accuracy.
        FirebaseAnalytics.LogEvent(
      FirebaseAnalytics.EventLevelUp,
      new Parameter(FirebaseAnalytics.ParameterLevel, 5L),
      new Parameter(FirebaseAnalytics.ParameterCharacter, "mrspoon"),
      new Parameter("hit_accuracy", 3.14f)
    );

    }

#region UI

    /// <summary>
    /// Logs the line and keeps it in logText, dropping the oldest lines past kMaxLogSize.
    /// </summary>
    public void DebugLog(string s)
    {
        Debug.Log(s);
        logText += s + "\n";
        // Every appended line ends in a newline, so each pass drops one whole line from the front.
        // For example, a buffer of 16,380 characters plus an 11-character line reaches 16,391, and
        // the oldest lines are removed until the length is 16,382 or less.
        while (logText.Length > kMaxLogSize)
        {
            logText = logText.Substring(logText.IndexOf("\n") + 1);
        }
    }

    private void DisableUI()
    {
        UIEnabled = false;
    }

    private void EnableUI()
    {
        UIEnabled = true;
    }

    private void GUIDisplayLog()
    {
    }

    private void GUIDisplayControls()
    {
    }

    void OnGUI()
    {
    }
    #endregion
}
