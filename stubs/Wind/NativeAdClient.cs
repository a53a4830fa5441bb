// Stand-in for Wind.Advertisements.INativeAdClient, NativeAdClient and the native ad listener interfaces (Sigmob Wind ad SDK): src never loads a native ad, so the client has nothing to report.
using System;
using UnityEngine;

namespace Wind.Advertisements
{
    public interface INativeAdLoadListener { }

    public interface INativeAdInteractionListener { }

    public interface INativeAdDislikeListener { }

    public interface INativeAdClient : IDisposable
    {
        void LoadNativeAd();
        void RenderAdToScene(float x, float y);
        void SetLoadListener(INativeAdLoadListener listener);
        void SetDislikeListener(INativeAdDislikeListener listener);
        void SetInteractionListener(INativeAdInteractionListener listener);
    }

    public class NativeAdClient : INativeAdClient
    {
        readonly Request request;

        public NativeAdClient(Request request)
        {
            this.request = request;
        }

        public void LoadNativeAd() { }

        public void RenderAdToScene(float x, float y)
        {
            EngineLoop.Print("ad shown: " + request?.PlacementId);
        }

        public void SetLoadListener(INativeAdLoadListener listener) { }

        public void SetDislikeListener(INativeAdDislikeListener listener) { }

        public void SetInteractionListener(INativeAdInteractionListener listener) { }

        public void Dispose() { }
    }
}
