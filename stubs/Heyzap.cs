// Stand-in for the Heyzap ad SDK: an interstitial that is ready unless the host says not, shows recorded,
// and the display listener kept so the host can send it ad states; rewarded-ad fetches counted.
namespace Heyzap
{
	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		public static bool available = true;
		public static int shows;
		public static AdDisplayListener listener;

		public static bool IsAvailable() { return available; }
		public static void Show() { shows++; }
		public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
	}

	public static class HZIncentivizedAd
	{
		public static int fetches;
		public static void Fetch() { fetches++; }
	}
}
