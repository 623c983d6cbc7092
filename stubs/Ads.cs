// Stand-in for the ads SDK: shows no ad.
namespace SolteVio {
	public class AmberSingleton<T> where T : new() {
		static T instance;
		public static T Instance => instance ??= new T ();
	}

	public class AmberAdsManager : AmberSingleton<AmberAdsManager> {
		public void ShowBanner () { }
		public void HideBanner () { }
		public void Action (string name) { }
	}
}
