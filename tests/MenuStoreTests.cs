/*
 * Drives the menu and store through Game.Start and typed commands on a new save, then checks the
 * printed screen, the printed sounds and pay requests, and the GameData and Store statics. Each
 * test body runs inside Game.Run, so statics start as at launch. Game.NewSave gives each test an
 * empty saved-data file, which is why a fresh start shows 2000 coins and 3 medkits. Every pay
 * request asserted here comes back unpaid, so the tests check that paid items stay locked and that
 * no coins are credited.
 */
using UnityEngine;
using Xunit;

// Launch, menu, maps, the store's pages, back and play.
public class MenuStoreTests
{
    [Fact]
    public void LaunchScalesTheGuiAndShowsTheMenu() => Game.Run(() =>
    {
        Game.NewSave();
        // At 1600x960 the menu's rectangles are checked at exact pixel positions, so any change to
        // how the GUI scales with the screen breaks these assertions.
        Game.Start(1600, 960);
        var screen = Game.Screen;
        Assert.Contains("Setting (1480, 820, 100, 100)", screen);
        Assert.Contains("Map1 (200, 360, 360, 240)", screen);
        // New-save state on the menu: 3 medkits, 2000 coins, level mode, only gun 0 shown, the
        // gift button present and no play button.
        Assert.Contains("MenuMedicalCount \"3\"", screen);
        Assert.Contains("MenuCoinsCount \"2000\"", screen);
        Assert.Contains("ModeLevel \"level mode\"", screen);
        Assert.Contains("MenuGun0", screen);
        Assert.DoesNotContain("MenuGun1", screen);
        Assert.Contains("LbBtn [LbBtn]", screen);
        Assert.DoesNotContain("StorePlay", screen);
    });

    [Fact]
    public void MenuOpensEachStorePageTogglesSoundAndEscapeAsksToExit() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        // Each menu button is paired with a name that its store page shows; every tap must print
        // the button sound and enter the store state, and StoreBack must return to the menu before
        // the next pair.
        foreach (var (button, shown) in new[] { ("Setting", "ModeSwitch"), ("Mode", "ModeSwitch"), ("AddMedical", "BuyMedkits"), ("AddCoins", "Coins1"), ("SwitchWeapons", "Weapon0") })
        {
            Assert.Contains("sound: button", Game.Do("tap " + button));
            Assert.Equal(GameState.GAMESTORE, GameData.gameState);
            Assert.Contains(shown, Game.Screen);
            Game.Do("tap StoreBack");
            Assert.Equal(GameState.GAMEMENU, GameData.gameState);
        }
        Game.Do("tap SoundOpen");
        Assert.False(GameData.isSound);
        Assert.Contains("SoundClose", Game.Screen);
        // With sound off, opening and leaving settings prints no sound line at all.
        Assert.DoesNotContain("sound:", Game.Do("tap Setting", "tap StoreBack"));
        Game.Do("tap SoundClose");
        Assert.True(GameData.isSound);
        Assert.Contains("activity: exit dialog", Game.Do("key Escape"));
    });

    [Fact]
    public void MapOneOpensWeaponsAndLockedMapsAskToPay() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        // Map1 is open on a new save, so tapping it goes straight to the weapons page and sets
        // curMap to 1.
        Game.Do("tap Map1");
        Assert.Equal(StoreState.StoreWeapons, Store.storeState);
        Assert.Equal(1, GameData.curMap);
        Game.Do("tap StoreBack");
        // Map2 and Map3 are locked: tapping shows their description and stays on the menu, Open
        // sends an unpaid pay request for the paired item, and CloseBtn hides the dialog with no
        // notice left up, so both maps remain locked at the end.
        foreach (var (map, item) in new[] { ("Map2", "scene1"), ("Map3", "scene2") })
        {
            Game.Do("tap " + map);
            Assert.Contains(map + "Desc", Game.Screen);
            Assert.Equal(GameState.GAMEMENU, GameData.gameState);
            Assert.Contains("pay request: " + item + " -> unpaid", Game.Do("tap Open"));
            Game.Do("tap CloseBtn");
            Assert.DoesNotContain(map + "Desc", Game.Screen);
            Assert.False(Msg.bShowMsg);
        }
        Assert.False(GameData.mapBActivate[1] || GameData.mapBActivate[2]);
    });

    [Fact]
    public void WeaponsPagesWrapGunsAreBoughtWithCoinsAndEquipped() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        // PrevPage on the first weapons page wraps to the last one, which shows Weapon6; two
        // NextPage taps from there reach the page with the bullet icon, where slot 1 holds gun 2
        // at $3000.
        Game.Do("tap SwitchWeapons", "tap PrevPage");
        Assert.Contains("Weapon6", Game.Screen);
        Assert.DoesNotContain("BulletIcon", Game.Screen);
        Game.Do("tap NextPage", "tap NextPage");
        Assert.Contains("BulletIcon", Game.Screen);
        Assert.Contains("GunPrice1 \"$3000\"", Game.Screen);
        // With 2000 coins the $3000 gun cannot be bought: the NoCoins notice shows, a coin pay
        // request is sent, and the gun stays locked.
        var printed = Game.Do("tap BuyOrEquip1");
        Assert.Contains("NoCoins", Game.Screen);
        Assert.Contains("pay request: coins3w -> unpaid", printed);
        Assert.False(GameData.gunBActivate[2]);

        // 3500 - 3000 leaves 500 coins; the same slot button then changes role, first offering
        // clips for the owned gun and on the next tap equipping it as curSelectedGun 2.
        GameData.saveCoinCount(3500);
        Game.Do("tap BuyOrEquip1");
        Assert.True(GameData.gunBActivate[2]);
        Assert.Equal(500, GameData.coinCount);
        Assert.Contains("BuyClips1", Game.Screen);
        Game.Do("tap BuyOrEquip1");
        Assert.Equal(2, GameData.curSelectedGun);
        Assert.Contains("UseGun1 [wz_yzb]", Game.Screen);

        // On the previous page slot 2 holds gun 1, which is bought only by payment, so its tap
        // sends a pay request and leaves it locked.
        Game.Do("tap PrevPage");
        Assert.Contains("pay request: glodawp -> unpaid", Game.Do("tap BuyOrEquip2"));
        Assert.False(GameData.gunBActivate[1]);
        Game.Do("tap StoreBack");
        Assert.Contains("MenuGun2", Game.Screen);
    });

    [Fact]
    public void BulletsDialogAddsReducesBuysAndRejectsZeroOrText() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        // The clips dialog hides the page arrows while open, and switching tabs with it open keeps
        // the store in the buy-bullets state.
        Game.Do("tap SwitchWeapons", "tap BuyClips1");
        Assert.Contains("ClipsCost \"$50\"", Game.Screen);
        Assert.DoesNotContain("PrevPage", Game.Screen);
        Game.Do("tap TabCoins");
        Assert.Equal(StoreState.StoreBuyBullets, Store.storeState);
        // Add, add, reduce leaves the label at 2; buying 2 clips at $50 each moves gun 0 from 5 to
        // 7 clips and coins from 2000 to 1900.
        Game.Do("tap AddClips", "tap AddClips", "tap ReduceClips");
        Assert.Contains("ClipsToBuyLabel \"2\"", Game.Screen);
        Game.Do("tap BuyClips");
        Assert.Equal(7, GameData.gunsBulletsClip[0]);
        Assert.Equal(1900, GameData.coinCount);
        // A typed zero is refused with InputNoZero and charges nothing.
        Game.Do("type ClipsToBuy 0", "tap BuyClips");
        Assert.Contains("InputNoZero", Game.Screen);
        Assert.Equal(1900, GameData.coinCount);
        // Waiting 6.1 s lets the first notice hide, so the InputNoZero seen after typing text that
        // is not a number is a new one.
        Game.Do("wait 6.1", "type ClipsToBuy x", "tap AddClips");
        Assert.Contains("InputNoZero", Game.Screen);
        // Closing the dialog brings the arrows back and the page shows the new clip count.
        Game.Do("tap CloseClips");
        Assert.Contains("PrevPage", Game.Screen);
        Assert.Contains("ClipCount1 \"7\"", Game.Screen);
    });

    [Fact]
    public void MedicalPageBuysMedkitsAndDefenceAsksToPay() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        // Add, add, reduce leaves 2 medkits to buy at a cost of 200, so each costs 100; buying
        // takes the count from 3 to 5 and coins from 2000 to 1800.
        Game.Do("tap AddMedical", "tap AddMedkits", "tap AddMedkits", "tap ReduceMedkits");
        Assert.Contains("MedkitCost \"200\"", Game.Screen);
        Game.Do("tap BuyMedkits");
        Assert.Equal(5, GameData.medicalCount);
        Assert.Equal(1800, GameData.coinCount);
        Assert.Contains("StoreMedicalCount \"5\"", Game.Screen);
        // Reducing from a typed zero is refused the same way as buying zero.
        Game.Do("type MedkitCount 0", "tap ReduceMedkits");
        Assert.Contains("InputNoZero", Game.Screen);
        // 30 medkits would cost 3000 against 1800 coins, so NoCoins shows and the count stays 5.
        Game.Do("type MedkitCount 30", "tap BuyMedkits");
        Assert.Contains("NoCoins", Game.Screen);
        Assert.Equal(5, GameData.medicalCount);
        // Defence is bought only by payment, so the unpaid request leaves defensePower at 0.
        Assert.Contains("pay request: defence -> unpaid", Game.Do("tap UpgradeDefense"));
        Assert.Equal(0, GameData.defensePower);
    });

    [Fact]
    public void CoinPacksAskToPayAndCreditNothing() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        // All four coin packs send their own pay request; none credits coins.
        var printed = Game.Do("tap AddCoins", "tap Coins1", "tap Coins2", "tap Coins3", "tap Coins4");
        foreach (var item in new[] { "coins12w", "coins18w", "coins3w", "coins4w" })
            Assert.Contains("pay request: " + item + " -> unpaid", printed);
        Assert.Equal(2000, GameData.coinCount);
    });

    [Fact]
    public void SettingsSwitchModeKeepEnemyCountInRangeAndSaveOnLeaving() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        Game.Do("tap Setting");
        // New-save defaults for the two setting labels.
        Assert.Contains("SensitivityLabel \"0.5\"; IntelligenceLabel \"10\"", Game.Screen);
        // Switching to custom mode moves the knob's x from 300 to 400.
        Game.Do("tap ModeSwitch");
        Assert.Equal(GameMode.Custom, GameData.curMode);
        Assert.Contains("ModeKnob (400, 330, 100, 50)", Game.Screen);
        // 45 adds push the custom enemy count to its cap of 50 and 50 reduces pull it down to its
        // floor of 5, so both limits hold against extra taps.
        for (int i = 0; i < 45; i++) Game.Do("tap AddEnemies");
        Assert.Equal(50, GameData.gCount_CustomMode);
        for (int i = 0; i < 50; i++) Game.Do("tap ReduceEnemies");
        Assert.Equal(5, GameData.gCount_CustomMode);
        // Sliders update the labels at once but save nothing: the stored sensitivity is still 0.5
        // until StoreBack writes 0.48 and 51.
        Game.Do("slide Sensitivity 0.456", "slide Intelligence 0.5");
        Assert.Contains("SensitivityLabel \"0.48\"", Game.Screen);
        Assert.Contains("IntelligenceLabel \"51\"", Game.Screen);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("sensitivityValue", 0.5f));
        Game.Do("tap StoreBack");
        Assert.Equal(0.48f, PlayerPrefs.GetFloat("sensitivityValue", 0));
        Assert.Equal(51, PlayerPrefs.GetInt("terroristsIntelligent", 0));
        Assert.Contains("ModeCustom", Game.Screen);
        // Mode opens the same settings page, where ModeSwitch turns custom back to default.
        Game.Do("tap Mode", "tap ModeSwitch");
        Assert.Equal(GameMode.DefaultMode, GameData.curMode);
        Assert.Contains("ModeKnob (300, 330, 100, 50)", Game.Screen);
    });

    [Fact]
    public void BackReturnsToTheMenuAndPlayStartsTheMapsLevel() => Game.Run(() =>
    {
        Game.NewSave();
        // curMap and the saved level are set before Start, writing to the file NewSave just chose,
        // so the round below starts at level 3.
        GameData.curMap = 1;
        GameData.saveLevelDefaultMode(3);
        Game.Start();
        // StoreBack returns to the menu even after switching tabs.
        Game.Do("tap AddCoins", "tap TabSetting", "tap StoreBack");
        Assert.Equal(GameState.GAMEMENU, GameData.gameState);
        Assert.Contains("MenuCoinsCount", Game.Screen);
        // Play starts the round at the saved level 3 with exactly one MAP object, and level 3 sets
        // gCountOneLevel_DefaultMode to 6.
        Game.Do("tap Map1", "tap StorePlay");
        Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
        Assert.Equal(3, GameData.level_DefaultMode);
        Assert.Contains("Level \"3\"", Game.Screen);
        Assert.Single(GameObject.FindGameObjectsWithTag("MAP"));
        Assert.Equal(6, GameData.gCountOneLevel_DefaultMode);
    });
}
