// Stand-in for Wind.Advertisements.Advertisement, ConsentStatus and AgeRestrictedStatus (Sigmob Wind ad SDK): SDK set-up calls, nothing to set up here.
namespace Wind.Advertisements
{
    public enum ConsentStatus { WindConsentAccepted }

    public enum AgeRestrictedStatus { WindAgeRestrictedStatusYES }

    public static class Advertisement
    {
        public static void init(string appId, string appKey, bool x) { }

        public static void RequestPermissionIfNecessary() { }

        public static void SetUserGDPRConsentStatus(ConsentStatus status) { }

        public static void SetIsAgeRestrictedUser(AgeRestrictedStatus status) { }
    }
}
