using System.Collections;
using Xunit;

// The coin shop's billing flow (InAppBilling, as CUiGarageShopPlatina runs it) against the store stand-in.
public class BillingTests
{
	[Fact]
	public void PurchaseStaysUnpaidAndGivesNoCoins()
	{
		AgapiTests.Setup();
		AgapiTests.Run(AGAPI.Garage().WaitForAPI());
		AgapiTests.Run(AGAPI.InAppBilling.SetBirthDay(1990, 1).WaitForAPI());
		int coins = UserWork.PCoinRM;
		AgapiTests.Run(InAppBilling.StartInitialize());
		try
		{
			Assert.True(InAppBilling.IsBillingSupported);
			Assert.NotEmpty(InAppBilling.GetItemInfo());
			AgapiTests.Run(InAppBilling.StartBuy(0));
			Assert.NotEqual(InAppBilling.BuyResult.Successed, InAppBilling.GetBuyResult());
			AgapiTests.Run(AGAPI.Garage().WaitForAPI());
			Assert.Equal(coins, UserWork.PCoinRM);
		}
		finally
		{
			InAppBilling.Terminate();
		}
	}
}
