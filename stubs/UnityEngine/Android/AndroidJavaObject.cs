// Stand-in for UnityEngine.AndroidJavaObject (Unity's Android JNI bridge): answers the Java classes that src/Wind names (Sigmob bidding ads, their requests, errors and reward info, UnityPlayer.currentActivity) as the ad service does; ads only, no payment.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;        // the Java constructor's arguments
        AndroidJavaProxy listener;     // bidding ad: the listener proxy set on it
        bool ready;                    // bidding ad: loaded and not shown yet

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args ?? new object[1];
        }

        public void Call(string methodName, params object[] args)
        {
            Answer(methodName, args ?? new object[1]);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer(methodName, args ?? new object[1]) is T result ? result : default(T);
        }

        // Releases the Java reference; the stand-in holds none.
        public void Dispose()
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            object value = className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? new AndroidJavaObject("android.app.Activity") : null;
            return value is T result ? result : default(T);
        }

        object Answer(string method, object[] a)
        {
            switch (className + "." + method)
            {
                case "com.sigmob.windad.WindAdError.toString": return args[1];
                case "com.sigmob.windad.WindAdError.getErrorCode": return args[0];
                case "com.sigmob.windad.rewardedVideo.WindRewardInfo.isComplete": return true;
            }
            if (className != "com.sigmob.windad.bidding.WindBiddingRewardedAd" && className != "com.sigmob.windad.bidding.WindBiddingInterstitialAd")
                return null;

            // A bidding ad, built from (activity, request); the request was built from (placementId, userId, options).
            bool rewarded = className.EndsWith("RewardedAd");
            string on = rewarded ? "onVideoAd" : "onInterstitialAd";
            string placementId = (args[1] as AndroidJavaObject)?.args[0] as string;
            switch (method)
            {
                case "setWindRewardedVideoAdListener":
                case "setWindInterstitialAdListener":
                    listener = a[0] as AndroidJavaProxy;
                    return null;
                case "isReady":
                    return ready;
                case "destroy":
                    listener = null;
                    ready = false;
                    return null;
                case "loadAd":
                    // An empty placement id or "error" fails to load, so the error path can be seen.
                    if (string.IsNullOrEmpty(placementId) || placementId == "error")
                    {
                        listener?.Invoke(on + "LoadError", Error(600, "no ad for placement '" + placementId + "'"), placementId);
                        return true;
                    }
                    ready = true;
                    listener?.Invoke(on + "PreLoadSuccess", placementId);
                    listener?.Invoke(on + "LoadSuccess", placementId);
                    return true;
                case "show":
                    if (!ready)
                    {
                        listener?.Invoke(on + "PlayError", Error(600, "ad not ready"), placementId);
                        return false;
                    }
                    ready = false;
                    EngineLoop.Print("ad shown: " + placementId);
                    listener?.Invoke(on + "PlayStart", placementId);
                    listener?.Invoke(on + "PlayEnd", placementId);
                    if (rewarded)
                        listener?.Invoke(on + "Closed", new AndroidJavaObject("com.sigmob.windad.rewardedVideo.WindRewardInfo"), placementId);
                    else
                        listener?.Invoke(on + "Closed", placementId);
                    return true;
            }
            return null;
        }

        static AndroidJavaObject Error(int code, string message)
        {
            return new AndroidJavaObject("com.sigmob.windad.WindAdError", code, message);
        }
    }
}
