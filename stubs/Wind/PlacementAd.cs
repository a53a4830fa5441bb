// Stand-in for the ad SDK's shared ad loading (Sigmob Wind ad SDK): what RewardVideoAd and IntersititialAd have in common.
using System;
using UnityEngine;

namespace Wind.Advertisements
{
    public abstract class PlacementAd
    {
        protected readonly Request request;
        bool ready;

        protected PlacementAd(Request request)
        {
            this.request = request;
        }

        // An empty placement id or "error" fails to load, so the error path can be seen.
        protected bool TryLoad(Action<Error> onError)
        {
            string id = request?.PlacementId;
            if (string.IsNullOrEmpty(id) || id == "error")
            {
                onError(new Error(600, "no ad for placement '" + id + "'"));
                return false;
            }
            ready = true;
            return true;
        }

        public bool Ready()
        {
            return ready;
        }

        // A shown ad is used up until it is loaded again.
        protected bool TryShow(Action<Error> onError)
        {
            if (!ready)
            {
                onError(new Error(600, "ad not ready"));
                return false;
            }
            ready = false;
            EngineLoop.Print("ad shown: " + request.PlacementId);
            return true;
        }
    }
}
