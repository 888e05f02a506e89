// Stand-in for the ads plug-in on the game scene's "Ads" object: no ad network here, so it only
// says what it was asked to show.
namespace UnityEngine
{
	public class AdsStandIn : MonoBehaviour
	{
		void showInterstitial()
		{
			Debug.Log("Ads stand-in: showInterstitial");
		}

		void showBanner()
		{
			Debug.Log("Ads stand-in: showBanner");
		}

		void destroyBanner()
		{
			Debug.Log("Ads stand-in: destroyBanner");
		}
	}
}
