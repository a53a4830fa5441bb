// Stand-in for the Wind.Advertisements ad listener interfaces (Sigmob Wind ad SDK): the callbacks the ads report to.
namespace Wind.Advertisements
{
    public interface IRewardVideoAdListener
    {
        void OnAdClick(RewardVideoAd ad);
        void OnAdClose(RewardVideoAd ad, RewardInfo info);
        void OnAdShow(RewardVideoAd ad);
        void OnError(RewardVideoAd ad, Error error);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnSkippedVideo(RewardVideoAd ad);
        void OnVideoComplete(RewardVideoAd ad);
        void OnVideoError(RewardVideoAd ad, Error error);
    }

    public interface IIntersititialAdListener
    {
        void OnAdClick(IntersititialAd ad);
        void OnAdClose(IntersititialAd ad);
        void OnAdShow(IntersititialAd ad);
        void OnError(IntersititialAd ad, Error error);
        void OnIntersititialAdLoad(IntersititialAd ad);
        void OnSkippedVideo(IntersititialAd ad);
        void OnVideoComplete(IntersititialAd ad);
        void OnVideoError(IntersititialAd ad, Error error);
    }

    public interface IBidRewardVideoAdListener
    {
        void OnAdClick(BidRewardVideoAd ad);
        void OnAdClose(BidRewardVideoAd ad, RewardInfo info);
        void OnAdShow(BidRewardVideoAd ad);
        void OnError(BidRewardVideoAd ad, Error error);
        void OnRewardVideoAdLoad(BidRewardVideoAd ad);
        void OnVideoComplete(BidRewardVideoAd ad);
        void OnVideoError(BidRewardVideoAd ad, Error error);
    }

    public interface IBidIntersititialAdListener
    {
        void OnAdClick(BidIntersititialAd ad);
        void OnAdClose(BidIntersititialAd ad);
        void OnAdShow(BidIntersititialAd ad);
        void OnError(BidIntersititialAd ad, Error error);
        void OnIntersititialAdLoad(BidIntersititialAd ad);
        void OnVideoComplete(BidIntersititialAd ad);
        void OnVideoError(BidIntersititialAd ad, Error error);
    }
}
