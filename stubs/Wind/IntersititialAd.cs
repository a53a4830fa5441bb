// Stand-in for Wind.Advertisements.IntersititialAd (Sigmob Wind ad SDK): loads at once; Show reports shown, completed (skipped for placement "skip"), closed.
using System;
using UnityEngine;

namespace Wind.Advertisements
{
    public class IntersititialAd
    {
        readonly Request request;
        IIntersititialAdListener listener;
        bool ready;

        public IntersititialAd(Request request)
        {
            this.request = request;
        }

        public void SetIntersititialAdListener(IIntersititialAdListener listener)
        {
            this.listener = listener;
        }

        // An empty placement id or "error" fails to load, so the error path can be seen.
        public void LoadIntersititialAd()
        {
            string id = request?.PlacementId;
            if (string.IsNullOrEmpty(id) || id == "error")
            {
                listener?.OnError(this, new Error(600, "no ad for placement '" + id + "'"));
                return;
            }
            ready = true;
            listener?.OnIntersititialAdLoad(this);
        }

        public bool Ready()
        {
            return ready;
        }

        public void ShowIntersititialAd()
        {
            if (!ready)
            {
                listener?.OnVideoError(this, new Error(600, "ad not ready"));
                return;
            }
            ready = false;
            (EngineLoop.output ?? Console.Out).WriteLine("ad shown: " + request.PlacementId);
            listener?.OnAdShow(this);
            // Placement "skip" stands for a player who skips the video.
            if (request.PlacementId == "skip")
                listener?.OnSkippedVideo(this);
            else
                listener?.OnVideoComplete(this);
            listener?.OnAdClose(this);
        }
    }
}
