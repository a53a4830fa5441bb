/*
 * Bridges a Sigmob bidding interstitial ad on Android into C#. The Java request and ad objects are
 * built through JNI, and a nested AndroidJavaProxy receives the SDK's Java callbacks and forwards
 * them to the IBidIntersititialAdListener set by the caller. The expected order is to set the
 * listener, load with a bid token, check Ready and show once loading succeeds, and Dispose when
 * done. The Java ad object is created on the first load and reused by later loads. It depends on
 * Android JNI classes throughout.
 */
using System;
using UnityEngine;

namespace Wind.Advertisements
{
    /// <summary>
    ///  bid intersititial ad api （竞价插屏广告请求客户端）
    /// </summary>
    public sealed class BidIntersititialAd : IDisposable
    {
        /// <summary>
        /// Supplies the current activity, which is needed both to create the ad and to show it.
        /// </summary>
        private readonly AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        /// <summary>
        /// Null until the first load and again after Dispose; Ready and Show treat null as no ad.
        /// </summary>
        private AndroidJavaObject interstitialVideoAd;

        /// <summary>
        /// intersititial ad load request（竞价广告加载需求对象）
        /// </summary>
        private readonly Request request;

        /// <summary>
        /// intersititial ad listener（竞价插屏广告请求监听器）
        /// </summary>
        private IBidIntersititialAdListener adInteractionListener;

        /// <summary>
        /// BidIntersititialAd 竞价插屏广告请求api
        /// </summary>
        /// <param name="request"></param>
        public BidIntersititialAd(Request request)
        {
            this.request = request;
        }

        /// <summary>
        /// ad placementId（广告位）
        /// </summary>
        public string PlacementId => request?.PlacementId;

        /// <summary>
        /// release source（释放资源）
        /// </summary>
        public void Dispose()
        {
            // Detaches the proxy listener before destroying the Java ad; both calls are skipped
            // when no ad exists.
            interstitialVideoAd?.Call("setWindInterstitialAdListener", null);

            interstitialVideoAd?.Call("destroy");
            interstitialVideoAd?.Dispose();
            interstitialVideoAd = null;
        }


        /// <summary>
        ///  Request bid interstitial ad（请求竞价插屏）
        /// </summary>
        /// <param name="bidToken">bid token（竞价token）</param>
        public void LoadBidIntersititialAd(string bidToken)
        {
            // A new proxy is made on every load and replaces the previous one on the Java ad.
            InterstitialAdInteractionListener interstitialAdInteractionListener = new InterstitialAdInteractionListener(this);
            string windRequestOptions = JsonUtility.ToJson(request.options);
            Debug.Log("req.options.toJson = " + windRequestOptions);
            var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            // The Java constructor receives the placement id, the user id and the options object,
            // in that order; the options go as a java.util.HashMap.
            AndroidJavaObject windRequest = new AndroidJavaObject("com.sigmob.windad.interstitial.WindInterstitialAdRequest", request.PlacementId, request.UserId, request.JavaOptions());
            // Reuses the existing Java ad, so later loads keep the activity and request from the
            // first load; only the listener and bid token change.
            if (interstitialVideoAd == null)
            {
                interstitialVideoAd =
                    new AndroidJavaObject("com.sigmob.windad.bidding.WindBiddingInterstitialAd", currentActivity, windRequest);
            }
            interstitialVideoAd.Call("setWindInterstitialAdListener", interstitialAdInteractionListener);
            // The returned bool is discarded; the load outcome arrives later through the proxy
            // callbacks.
            interstitialVideoAd.Call<bool>("loadAd", bidToken);
        }

        /// <summary>
        /// set intersititial ad listener（设置广告请求交互监听）
        /// </summary>
        /// <param name="listener"></param>
        public void SetBidIntersititialAdListener(IBidIntersititialAdListener listener)
        {
            adInteractionListener = listener;
        }

        /// <summary>
        /// determine whether the ad is ready (广告内容是否准备好)
        /// </summary>
        /// <returns></returns>
        public bool Ready()
        {
            // Returns false until a load has created the Java ad; after that, readiness is
            // whatever the SDK reports.
            if (interstitialVideoAd == null)
            {
                return false;
            }

            return interstitialVideoAd.Call<bool>("isReady");

        }

        /// <summary>
        /// show intersititial ad(展示插屏)
        /// </summary>
        public void ShowBidIntersititialAd()
        {
            var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Passes null as the second argument and does nothing if no ad has been created.
            interstitialVideoAd?.Call<bool>("show", currentActivity, null);
        }

        /// <summary>
        /// intersititial ad listener（插屏广告请求交互监听）
        /// </summary>
        private sealed class InterstitialAdInteractionListener : AndroidJavaProxy
        {
            /// <summary>
            /// 插屏广告请求客户端
            /// </summary>
            private readonly BidIntersititialAd intersitialAd;

            /// <summary>
            /// InterstitialAdInteractionListener 实例化对象
            /// </summary>
            /// <param name="intersitialAd"></param>
            public InterstitialAdInteractionListener(BidIntersititialAd intersitialAd) : base("com.sigmob.windad.interstitial.WindInterstitialAdListener")
            {
                // Holds the owning ad so every callback can report which ad it concerns.
                this.intersitialAd = intersitialAd;
            }

            /// <summary>
            /// load fail callback（加载失败回调）
            /// </summary>
            /// <param name="windAdError"></param>
            /// <param name="placementId"></param>
            public void onInterstitialAdLoadError(AndroidJavaObject windAdError, string placementId)
            {
                // The error text and code are read from the Java error object through JNI and
                // wrapped in an Error.
                var errorMessage = windAdError.Call<string>("toString");
                var errorCode = windAdError.Call<int>("getErrorCode");
                Debug.Log($"dll--onBidInterstitialAdLoadError {errorMessage}: code{errorCode} :{placementId}");
                Error error = new Error(errorCode, errorMessage);
                // A load failure is forwarded as OnError together with the owning ad.
                intersitialAd?.adInteractionListener?.OnError(intersitialAd, error);
            }

            /// <summary>
            /// onInterstitialAdLoadSuccess 插屏广告物料资源加载成功回调通知
            /// </summary>
            /// <param name="placementId"></param>
            public void onInterstitialAdLoadSuccess(string placementId)
            {
                Debug.Log($"dll--onBidInterstitialAdLoadSuccess {placementId}");
                // Load success is forwarded, but the preload success and failure callbacks below
                // are only logged.
                intersitialAd?.adInteractionListener?.OnIntersititialAdLoad(intersitialAd);
            }

            /// <summary>
            /// onInterstitialAdPreLoadSuccess 插屏广告物料资源预加载成功回调
            /// </summary>
            /// <param name="placementId"></param>
            public void onInterstitialAdPreLoadSuccess(string placementId)
            {
                Debug.Log($"dll--onBidInterstitialAdPreLoadSuccess {placementId}");
            }

            /// <summary>
            /// onInterstitialAdPreLoadFail 插屏广告物料资源预加载失败回调
            /// </summary>
            /// <param name="placementId"></param>
            public void onInterstitialAdPreLoadFail(string placementId)
            {
                Debug.Log($"dll--onBidInterstitialAdPreLoadFail {placementId}");
            }

            /// <summary>
            /// onInterstitialAdPlayStart 插屏广告展示回调通知
            /// </summary>
            /// <param name="placementId"></param>
            public void onInterstitialAdPlayStart(string placementId)
            {
                Debug.Log($"dll--onBidInterstitialAdPlayStart {placementId}");
                // Play start is reported as OnAdShow, play end as OnVideoComplete, clicks as
                // OnAdClick and closing as OnAdClose.
                intersitialAd?.adInteractionListener?.OnAdShow(intersitialAd);

            }

            /// <summary>
            /// onInterstitialAdPlayEnd 插屏广告播放结束回调通知
            /// </summary>
            public void onInterstitialAdPlayEnd(string placementId)
            {
                Debug.Log($"dll--onBidInterstitialAdPlayEnd {placementId}");
                intersitialAd?.adInteractionListener?.OnVideoComplete(intersitialAd);
            }

            /// <summary>
            /// onInterstitialAdClicked 插屏广告点击回调通知
            /// </summary>
            public void onInterstitialAdClicked(string placementId)
            {
                Debug.Log($"dll--onBidInterstitialAdClicked {placementId}");
                intersitialAd?.adInteractionListener?.OnAdClick(intersitialAd);
            }

            /// <summary>
            /// onInterstitialAdClosed 插屏广告播放关闭回调通知
            /// </summary>
            public void onInterstitialAdClosed(string placementId)
            {
                Debug.Log($"dll--onBidInterstitialAdClosed {placementId}");
                intersitialAd?.adInteractionListener?.OnAdClose(intersitialAd);
            }

            /// <summary>
            /// 插屏广告视频播放失败回调
            /// </summary>
            /// <param name="windAdError"></param>
            /// <param name="placementId"></param>
            public void onInterstitialAdPlayError(AndroidJavaObject windAdError, string placementId)
            {
                var errorMessage = windAdError.Call<string>("toString");
                var errorCode = windAdError.Call<int>("getErrorCode");
                Debug.Log($"dll--onBidInterstitialAdPlayError {errorMessage}: code{errorCode} :{placementId}");
                // Playback errors go to OnVideoError, separate from load errors, which go to
                // OnError.
                intersitialAd?.adInteractionListener?.OnVideoError(intersitialAd, new Error(errorCode, errorMessage));
            }
        }

    }
}
