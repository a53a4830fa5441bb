/*
 * Builds ad clients behind interfaces; BuildNativeAdClient wraps the given request in a new
 * NativeAdClient on every call.
 */
namespace Wind.Advertisements
{
    /// <summary>
    /// ad request client（广告请求客户端工厂类）
    /// </summary>
    public class AdsClientFactory
    {
        /// <summary>
        /// build native ad api client （原生模板广告请求客户端）
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static INativeAdClient BuildNativeAdClient(Request request)
        {
            return new NativeAdClient(request);
        }
    }
}
