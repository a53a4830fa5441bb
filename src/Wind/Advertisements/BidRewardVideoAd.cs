/*
 * Drives a Java bidding rewarded-video ad object through Unity's Android bridge. A load builds the
 * Java ad once, from the Request and the current activity, and then hands it a bid token. A proxy
 * class turns the Java callbacks into calls on whatever listener is set at that moment. Ready and
 * show only do anything after a load has created the Java object, and Dispose releases it so a
 * later load builds a fresh one. The native-ad manager forwards each call to a client built from
 * its request, while Error, Request and RewardInfo carry data between these parts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wind.Advertisements
{
    public sealed class BidRewardVideoAd: IDisposable
    {
        /// <summary>
        /// Stays null until the first load and again after Dispose; Ready and ShowBidRewardVideoAd
        /// treat null as nothing loaded.
        /// </summary>
        AndroidJavaObject windRewardedVideoAd;

        /// <summary>
        /// Read on every load and show to get the current activity at that moment.
        /// </summary>
        readonly AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        readonly Request request;

        /// <summary>
        /// The proxy reads this at callback time rather than capturing it at load, so it can be set
        /// before or after loading; while it is null, events are dropped.
        /// </summary>
        IBidRewardVideoAdListener adInteractionListener;
    
        public string PlacementId => request?.PlacementId;

        public BidRewardVideoAd(Request request) 
        {
            this.request = request;

        }

        /// <summary>
        /// Detaches the listener before destroying the Java ad so the proxy gets no further
        /// callbacks, and clearing the field makes the next load build a new ad. A second call does
        /// nothing more.
        /// </summary>
        public void Dispose()
        {
            windRewardedVideoAd?.Call("setWindRewardedVideoAdListener", null);
            windRewardedVideoAd?.Call("destroy");
            // https://docs.unity3d.com/ScriptReference/AndroidJavaObject.Dispose.html
            windRewardedVideoAd?.Dispose();
            windRewardedVideoAd = null;
        }
        
        public void LoadBidRewardVideoAd(string bidToken) 
        {
            // A new proxy is made on each load; it holds this instance, not the listener itself.
            RewardAdInteractionListener _rewardAdInteractionListener = new RewardAdInteractionListener(this);

            // This JSON is only logged; the Java request below receives the options as a
            // java.util.HashMap, since the bridge cannot pass a C# dictionary.
            string loadConfig = JsonUtility.ToJson(request.options, false);
            Debug.Log("req.options.toJson = " + loadConfig);


            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject windRequest = new AndroidJavaObject("com.sigmob.windad.rewardedVideo.WindRewardAdRequest", request.PlacementId, request.UserId, request.JavaOptions());

            // The Java ad is built only once, with the activity and request of the first load;
            // later loads just swap in a new proxy and pass the new bid token.
            if (windRewardedVideoAd == null)
            {
                windRewardedVideoAd = new AndroidJavaObject("com.sigmob.windad.bidding.WindBiddingRewardedAd", currentActivity, windRequest);
            }
            windRewardedVideoAd.Call("setWindRewardedVideoAdListener", _rewardAdInteractionListener);
            // The returned bool is ignored; the load result arrives later through
            // onVideoAdLoadSuccess or onVideoAdLoadError.
            windRewardedVideoAd.Call<bool>("loadAd", bidToken);
        }

        public void SetBidRewardAdListener(IBidRewardVideoAdListener listener)
        {
            adInteractionListener = listener;
        }
        
        public void ShowBidRewardVideoAd()
        {       
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Does nothing before a load; otherwise it passes the current activity and null and
            // ignores the returned bool, since playback results come through the proxy callbacks.
            windRewardedVideoAd?.Call<bool>("show", currentActivity, null);
        }

        
        /// <summary>
        /// Returns false before any load or after Dispose; otherwise the Java ad's own isReady
        /// decides.
        /// </summary>
        public bool Ready()
        {
            if (windRewardedVideoAd == null)
            {
                return false;
            }
            return windRewardedVideoAd.Call<bool>("isReady");
        }

        /// <summary>
        /// Method names must match the Java listener interface, because AndroidJavaProxy dispatches
        /// calls by name. Each method logs and, where a matching listener method exists, forwards
        /// the event with the outer ad as sender.
        /// </summary>
        sealed class RewardAdInteractionListener : AndroidJavaProxy
        {
            readonly BidRewardVideoAd rewardVideoAd;
            
            public RewardAdInteractionListener(BidRewardVideoAd rewardVideoAd) :
                base("com.sigmob.windad.rewardedVideo.WindRewardedVideoAdListener")
            {
                this.rewardVideoAd = rewardVideoAd;
            }
            public void onVideoAdLoadError(AndroidJavaObject windAdError, string placementId)
            {
                // The code and the Java text form are copied into a C# Error, so the listener
                // never handles a Java object.
                string message = windAdError.Call<string>("toString");
                int code = windAdError.Call<int>("getErrorCode");

                Debug.Log("dll--"+"onBidVideoAdLoadError "+message +": code" + code+" :" + placementId);
                rewardVideoAd?.adInteractionListener?.OnError(rewardVideoAd, new Error(code, message));

            }
           
            public void onVideoAdLoadSuccess(string placementId)
            {
                Debug.Log("dll--"+"onBidVideoAdLoadSuccess "+placementId);
            
                rewardVideoAd?.adInteractionListener?.OnRewardVideoAdLoad(rewardVideoAd);
            }

            /// <summary>
            /// Preload results are only logged and never reach the listener.
            /// </summary>
            public void onVideoAdPreLoadSuccess(string placementId)
            {
                Debug.Log("dll--"+"onBidVideoAdPreLoadSuccess "+placementId);
            }

            public void onVideoAdPreLoadFail(string placementId)
            {
                Debug.Log("dll--"+"onBidVideoAdPreLoadFail "+placementId);
            }
            
            public void onVideoAdPlayStart(string placementId)
            {
                Debug.Log("dll--"+"onBidVideoAdPlayStart "+placementId);

              
                rewardVideoAd?.adInteractionListener?.OnAdShow(rewardVideoAd);
            }

            public void onVideoAdPlayEnd(string placementId) {
                Debug.Log("dll--"+"onBidVideoAdPlayEnd "+placementId);

            
                rewardVideoAd?.adInteractionListener?.OnVideoComplete(rewardVideoAd);
            }
            
            public void onVideoAdClicked(string placementId) {
                Debug.Log("dll--"+"onBidVideoAdClicked "+placementId);

              
                rewardVideoAd?.adInteractionListener?.OnAdClick(rewardVideoAd);
            }
            
            public void onVideoAdClosed(AndroidJavaObject windRewardInfo,string placementId)
            {
                // The completion flag is the only value read from the Java reward info; the id and
                // name below are fixed, and RewardAmount is left unset.
                bool isCompleted = windRewardInfo.Call<bool>("isComplete");

                Debug.Log("dll--"+"onBidVideoAdClosed " +isCompleted+"｜" +placementId);

                RewardInfo rewardInfo = new RewardInfo();
                rewardInfo.IsCompletedView = isCompleted;
                rewardInfo.RewardId = "10";
                rewardInfo.RewardName = "coin";

                rewardVideoAd?.adInteractionListener?.OnAdClose(rewardVideoAd, rewardInfo);
            }

            /// <summary>
            /// Play errors go to OnVideoError, kept apart from load errors, which go to OnError.
            /// </summary>
            void onVideoAdPlayError(AndroidJavaObject windAdError, string placementId)
            {
                string message = windAdError.Call<string>("toString");
                int code = windAdError.Call<int>("getErrorCode");

                Debug.Log("dll--"+"onBidVideoAdPlayError "+message +": code" + code+" :" + placementId);
                rewardVideoAd?.adInteractionListener?.OnVideoError(rewardVideoAd, new Error(code, message));
            }
        }
    }
    public sealed class NativeAdManager : IDisposable
    {
        public readonly Request request;
        /// <summary>
        /// Made by the factory in the constructor and null after Dispose, so loading, rendering or
        /// setting listeners afterwards throws a NullReferenceException.
        /// </summary>
        INativeAdClient client;
    
        public NativeAdManager(Request request)
        {
            this.request = request;
            client = AdsClientFactory.BuildNativeAdClient(request);
        }

        public void LoadNativeAd()
        {
            client.LoadNativeAd();
        }

        public void RenderAdToScene(float x, float y)
        {
            client.RenderAdToScene(x, y);
        }
        
        public void SetLoadListener(INativeAdLoadListener listener)
        {
            client.SetLoadListener(listener);
        }
        
        public void SetDislikeListener(INativeAdDislikeListener listener)
        {
            client.SetDislikeListener(listener);
        }
        
        public void SetInteractionListener(INativeAdInteractionListener listener)
        {
            client.SetInteractionListener(listener);
        }

        public void Dispose()
        {
            // The null check makes repeated Dispose calls do nothing.
            if (client != null) 
            {
                client.Dispose();
                client = null;
            }
            GC.SuppressFinalize(this);
        }
    }
    
    public sealed class Error
    {
        public int Code { get; }
        public string Message { get;}
        
        public Error(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public override string ToString()
        {
            // The message goes in as a quoted JSON string, for example code 600 with message x
            // gives {"code":600,"message":"x"}.
            return "{\"code\":" + Code + ",\"message\":" + Newtonsoft.Json.JsonConvert.ToString(Message) + "}";
        }
    }

    /// <summary>
    /// PlacementId and UserId are passed into the Java request, and options is both passed there
    /// and serialized for the load log.
    /// </summary>
    public sealed class Request
    {


        public string PlacementId { get; set; }

        public string UserId { get; set; }

        public Dictionary<string, string> options { get; set; }

        /// <summary>
        /// The options as the java.util.HashMap the Java requests take (the bridge cannot pass a
        /// C# dictionary); null stays null.
        /// </summary>
        public AndroidJavaObject JavaOptions()
        {
            if (options == null) return null;
            AndroidJavaObject map = new AndroidJavaObject("java.util.HashMap");
            foreach (KeyValuePair<string, string> option in options)
            {
                map.Call<AndroidJavaObject>("put", option.Key, option.Value);
            }
            return map;
        }
    }
    
    /// <summary>
    /// Filled in by the close callback, with IsCompletedView taken from the Java side.
    /// </summary>
    public sealed class RewardInfo {
        public bool IsCompletedView { get; set; }
        public string RewardId { get; set; }
        public string RewardName { get; set; }
        public string RewardAmount { get; set; }
    
    }
}
