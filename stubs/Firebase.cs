// Stand-in for the Firebase SDK (app, analytics, messaging), which no machine here has: not the
// service. Analytics events are written to the log while collection is enabled; messaging hands
// the host's push messages for a subscribed topic to the handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp
    {
        /// <summary>Off a device there is nothing to check or fix.</summary>
        public static DependencyStatus CheckDependencies() => DependencyStatus.Available;
        /// <summary>
        /// Completes at once and does nothing here, whereas the SDK's task checks and may repair
        /// the dependencies on the device.
        /// </summary>
        public static Task FixDependenciesAsync() => Task.CompletedTask;
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string name;
        internal readonly object value;
        public Parameter(string name, string value) { this.name = name; this.value = value; }
        public Parameter(string name, long value) { this.name = name; this.value = value; }
        public Parameter(string name, double value) { this.name = name; this.value = (float)value; }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";
        public const string EventPostScore = "post_score";
        public const string EventJoinGroup = "join_group";
        public const string EventLevelUp = "level_up";
        public const string ParameterScore = "score";
        public const string ParameterGroupId = "group_id";
        public const string ParameterLevel = "level";
        public const string ParameterCharacter = "character";
        public const string UserPropertySignUpMethod = "sign_up_method";
        /// <summary>
        /// Starts false, so nothing is written until SetAnalyticsCollectionEnabled(true) is called;
        /// the SDK collects by default.
        /// </summary>
        static bool enabled;

        public static void SetAnalyticsCollectionEnabled(bool enabled) => FirebaseAnalytics.enabled = enabled;
        public static void SetUserProperty(string name, string property) => Write("user property " + name + "=" + property);
        public static void SetUserId(string userId) => Write("user id " + userId);
        public static void LogEvent(string name) => LogEvent(name, new Parameter[0]);
        public static void LogEvent(string name, string parameterName, string value) => LogEvent(name, new Parameter(parameterName, value));
        public static void LogEvent(string name, string parameterName, long value) => LogEvent(name, new Parameter(parameterName, value));
        public static void LogEvent(string name, string parameterName, double value) => LogEvent(name, new Parameter(parameterName, value));

        public static void LogEvent(string name, params Parameter[] parameters) =>
            Write("event " + name + string.Concat(parameters.Select(p => " " + p.name + "=" + p.value)));

        static void Write(string line)
        {
            if (enabled) Debug.Log("[firebase] " + line);
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseNotification
    {
        public string Title { get; set; }
        public string Body { get; set; }
    }

    public class FirebaseMessage
    {
        public FirebaseNotification Notification { get; set; }
        public string From { get; set; } = "";
        public IDictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; }
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; }
        public TokenReceivedEventArgs(string token) { Token = token; }
    }

    public static class FirebaseMessaging
    {
        static readonly HashSet<string> topics = new HashSet<string>();
        /// <summary>
        /// A random 32-digit hex string made once per process, not a token issued by the messaging
        /// service; every handler added during the run gets this same value.
        /// </summary>
        static readonly string token = Guid.NewGuid().ToString("N");
        static EventHandler<TokenReceivedEventArgs> tokenReceived;

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>A handler is handed this install's registration token as soon as it is added.</summary>
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add
            {
                tokenReceived += value;
                value(null, new TokenReceivedEventArgs(token));
            }
            remove => tokenReceived -= value;
        }

        public static void Subscribe(string topic) => topics.Add(topic);

        /// <summary>The host's push: reaches the handlers only when the topic is subscribed.</summary>
        public static bool Deliver(string topic, FirebaseMessage message)
        {
            message.From = "/topics/" + topic;
            if (!topics.Contains(topic)) return false;
            MessageReceived?.Invoke(null, new MessageReceivedEventArgs(message));
            return true;
        }
    }
}
