/*
 * Receives banner ad events: a load with a precache flag, a load failure, a show and a click.
 */
namespace AppodealAds.Unity.Common {
	using UnityEngine;
	public interface IBannerAdListener {
		void onBannerLoaded(bool isPrecache);
		void onBannerFailedToLoad();
		void onBannerShown();
		void onBannerClicked();
	}
}
