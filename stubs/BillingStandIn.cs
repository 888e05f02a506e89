// Stand-in for the app store's in-app billing: no store here, so every purchase answers unpaid.
// Only a test's own call to SetPaidForTest makes it answer paid.
namespace UnityEngine
{
	public static class BillingStandIn
	{
		public static bool IsPaid { get; private set; }

		public static void SetPaidForTest(bool paid)
		{
			IsPaid = paid;
		}

		/// <summary>Asks for the product; true only when it is paid.</summary>
		public static bool Purchase(string productId)
		{
			Debug.Log("Billing stand-in: " + productId + (IsPaid ? " paid" : " not paid"));
			return IsPaid;
		}
	}
}
