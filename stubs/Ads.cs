// Stand-in for the ads SDK: shows no ad.
namespace SolteVio {
	public class AmberAdsManager {
		public static readonly AmberAdsManager Instance = new AmberAdsManager ();

		public void ShowBanner () { }
		public void HideBanner () { }
		public void Action (string name) { }
	}
}
