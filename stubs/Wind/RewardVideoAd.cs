// Stand-in for Wind.Advertisements.RewardVideoAd (Sigmob Wind ad SDK): loads at once; Show reports shown, completed, closed (rewarded). Ads only, no payment.
using System;
using UnityEngine;

namespace Wind.Advertisements
{
    public class RewardVideoAd
    {
        readonly Request request;
        IRewardVideoAdListener listener;
        bool ready;

        public RewardVideoAd(Request request)
        {
            this.request = request;
        }

        public void SetRewardAdListener(IRewardVideoAdListener listener)
        {
            this.listener = listener;
        }

        // An empty placement id or "error" fails to load, so the error path can be seen.
        public void LoadRewardVideoAd()
        {
            string id = request?.PlacementId;
            if (string.IsNullOrEmpty(id) || id == "error")
            {
                listener?.OnError(this, new Error(600, "no ad for placement '" + id + "'"));
                return;
            }
            ready = true;
            listener?.OnRewardVideoAdLoad(this);
        }

        public bool Ready()
        {
            return ready;
        }

        public void ShowRewardVideoAd()
        {
            if (!ready)
            {
                listener?.OnVideoError(this, new Error(600, "ad not ready"));
                return;
            }
            ready = false;
            (EngineLoop.output ?? Console.Out).WriteLine("ad shown: " + request.PlacementId);
            listener?.OnAdShow(this);
            listener?.OnVideoComplete(this);
            listener?.OnAdClose(this, new RewardInfo { IsCompletedView = true, RewardId = "10", RewardName = "coin" });
        }
    }
}
