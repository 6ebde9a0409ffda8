/// <summary>
/// Holds English strings for in-app purchase messages; two contain a {0} placeholder meant to be
/// filled with string.Format.
/// </summary>
public class InAppTextValues
{
	public static string InAppPurchases = "In App Purchases";
	public static string PurchaseOf_WasSuccessful = "Purchase Of {0} Was Successful";
	public static string PurchaseAlreadyOwnedWouldYouLikeToRestore = "Purchase Already Owned Would You Like To Restore?";
	public static string PurhcaseOf_WasUnsuccessful = "Purchase Of {0} Was Unsuccessful";
	public static string PurchaseAlreadyOwned = "Purchase Already Owned";
}
