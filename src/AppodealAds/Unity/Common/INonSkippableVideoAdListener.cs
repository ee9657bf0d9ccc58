/*
 * Receives non-skippable video ad events from loading through closing, and the close event carries
 * a finished flag.
 */
namespace AppodealAds.Unity.Common {
	using UnityEngine;
	public interface INonSkippableVideoAdListener {
		void onNonSkippableVideoLoaded();
		void onNonSkippableVideoFailedToLoad();
		void onNonSkippableVideoShown();
		void onNonSkippableVideoFinished();
		void onNonSkippableVideoClosed(bool finished);
	}
}
