/*
 * Receives the results of the write-external-storage and coarse-location permission requests as
 * integer codes.
 */
namespace AppodealAds.Unity.Common {
	using UnityEngine;
	public interface IPermissionGrantedListener {
		void writeExternalStorageResponse(int result);
		void accessCoarseLocationResponse(int result);
	}
}
