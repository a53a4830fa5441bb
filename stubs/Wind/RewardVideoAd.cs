// Stand-in for Wind.Advertisements.RewardVideoAd (Sigmob Wind ad SDK): loads at once; Show reports shown, completed, closed (rewarded). Ads only, no payment.
namespace Wind.Advertisements
{
    public class RewardVideoAd : PlacementAd
    {
        IRewardVideoAdListener listener;

        public RewardVideoAd(Request request) : base(request)
        {
        }

        public void SetRewardAdListener(IRewardVideoAdListener listener)
        {
            this.listener = listener;
        }

        public void LoadRewardVideoAd()
        {
            if (TryLoad(error => listener?.OnError(this, error)))
                listener?.OnRewardVideoAdLoad(this);
        }

        public void ShowRewardVideoAd()
        {
            if (!TryShow(error => listener?.OnVideoError(this, error)))
                return;
            listener?.OnAdShow(this);
            listener?.OnVideoComplete(this);
            listener?.OnAdClose(this, new RewardInfo { IsCompletedView = true, RewardId = "10", RewardName = "coin" });
        }
    }
}
