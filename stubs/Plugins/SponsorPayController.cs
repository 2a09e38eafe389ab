// Stand-in for the SponsorPay offer wall (SponsorPayController), an ad service through which a player earns a
// cluster. No ad service is reached: each call is logged, and no offer is ever completed, so nothing is granted.
using UnityEngine;

public class SponsorPayController : MonoBehaviour
{
	public void StartSP() { Debug.Log("SponsorPay: started"); }

	public void LaunchUnlockOfferWall(int clusterId) { Debug.Log("SponsorPay: offer wall for cluster " + clusterId + "; no offers here"); }

	public void requestUnlockItemsStatus(int clusterId) { Debug.Log("SponsorPay: cluster " + clusterId + " not earned"); }
}
