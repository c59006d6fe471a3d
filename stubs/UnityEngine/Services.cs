// Stand-ins for outside services: Analytics.CustomEvent writes one log line with the event and its
// values; the games service's local user is never signed in (a sign-in request is answered not
// signed in); Profiler reads this process's memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok = 0, NotInitialized = 1, AnalyticsDisabled = 2 }

    public static partial class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, new Dictionary<string, object>());

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string values = eventData == null ? string.Empty : string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
            Debug.Log("Analytics " + customEventName + " {" + values + "}");
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Profiling
{
    public static partial class Profiler
    {
        public static long GetTotalAllocatedMemoryLong() => GC.GetTotalMemory(false);
        public static long GetTotalReservedMemoryLong() => Environment.WorkingSet;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
    }

    /// <summary>A local user who is not signed in and whom no sign-in request signs in.</summary>
    internal sealed class SignedOutUser : ILocalUser
    {
        public string userName => string.Empty;
        public string id => "0";
        public Texture2D image => null;
        public IUserProfile[] friends => new IUserProfile[0];
        public bool authenticated => false;

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: sign-in requested; not signed in");
            callback?.Invoke(false);
        }

        public void LoadFriends(Action<bool> callback) => callback?.Invoke(false);
    }
}

namespace UnityEngine
{
    public static partial class Social
    {
        static readonly ILocalUser user = new SignedOutUser();
        public static ILocalUser localUser => user;
    }

    public partial class Sprite
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public partial class Texture
    {
        public Vector2 texelSize => new Vector2(1f / width, 1f / height);
    }
}
