/*
 * Checks that the example scene draws its five columns and that button 1's banner init reaches the
 * Android side.
 */
using UnityEngine;
using Xunit;

public class StartTests : World
{
	[Fact]
	public void ExampleDrawsItsFiveColumnsAndABannerButtonReachesTheDevice()
	{
		Screens.BuildExample();
		Host.Settle();
		foreach (string column in new[] { "Banner", "Insert", "Vedio", "UMeng", "Other" })
			Assert.Contains(column, Host.Drawn);
		Host.Press(1);
		Host.Frame();
		Assert.True(Printed("android: Banner_init()"));
	}
}
