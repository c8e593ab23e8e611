// Stand-in for the store's billing service. This is the free build with no store behind it, so
// every purchase ends unpaid at once: BillingResult is 0 while waiting, 1 paid, 2 failed.
// Only a test may set TestPays to have purchases paid; game and host code never do.
using UnityEngine;

public class BillingManager : MonoBehaviour
{
	public static BillingManager instnace;

	// For tests only.
	public static bool TestPays;

	// 0 before any purchase.
	public int BillingResult { get; private set; }

	void Awake()
	{
		instnace = this;
	}

	void OnDestroy()
	{
		if (instnace == this)
			instnace = null;
	}

	public void PurchaseItem(int index)
	{
		BillingResult = TestPays ? 1 : 2;
	}
}
