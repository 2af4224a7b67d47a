/*
 * Checks the Android bridge: a foreign ANDROID_PACKAGE_NAME fails the package check and an unset
 * one passes; a coin purchase reports unpaid and changes no coins.
 */
using System;
using Xunit;

// The package check, exit dialog, pay request (unpaid), coin reset through the activity stand-in.
public class AndroidTests
{
    [Fact]
    public void BridgeReachesTheActivityAndPaymentStaysUnpaid() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        Environment.SetEnvironmentVariable("ANDROID_PACKAGE_NAME", "com.other.app");
        Assert.False(U3dCallAndroid.isValidPackage());
        // Cleared so the process-wide variable does not reach later tests.
        Environment.SetEnvironmentVariable("ANDROID_PACKAGE_NAME", null);
        Assert.True(U3dCallAndroid.isValidPackage());

        int coins = GameData.coinCount;
        var printed = Game.Do("tap AddCoins", "tap Coins1", "key Escape");
        Assert.Contains("pay request: coins12w -> unpaid", printed);
        Assert.Equal(coins, GameData.coinCount);
        Assert.False(GameData.bGameActivate);
        U3dCallAndroid.resetCoinsTmp();
    });
}
