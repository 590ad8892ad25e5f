// Stand-in for the PlayHaven SDK's Purchase (a product offered or bought) and PurchaseResolution.
namespace PlayHaven
{
	public class Purchase
	{
		public string productIdentifier;
		public int quantity;
		public string receipt;
	}

	public enum PurchaseResolution
	{
		Buy,
		Cancel,
		Error
	}
}
