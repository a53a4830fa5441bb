// Stand-in for Wind.Advertisements.IntersititialAd (Sigmob Wind ad SDK): loads at once; Show reports shown, completed (skipped for placement "skip"), closed.
namespace Wind.Advertisements
{
    public class IntersititialAd : PlacementAd
    {
        IIntersititialAdListener listener;

        public IntersititialAd(Request request) : base(request)
        {
        }

        public void SetIntersititialAdListener(IIntersititialAdListener listener)
        {
            this.listener = listener;
        }

        public void LoadIntersititialAd()
        {
            if (TryLoad(error => listener?.OnError(this, error)))
                listener?.OnIntersititialAdLoad(this);
        }

        public void ShowIntersititialAd()
        {
            if (!TryShow(error => listener?.OnVideoError(this, error)))
                return;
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
