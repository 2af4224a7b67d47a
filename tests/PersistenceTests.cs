/*
 * Checks what survives a restart: two fresh loads of the game share one saved-data file through
 * the process environment variable, the first writing values and the second reading them back
 * after Start. It also checks which keys in a hand-written file are ignored on read, and when a
 * tap counts as hitting a GUI texture.
 */
using Xunit;

// Coins, medkits, guns, clips, levels, mode and settings survive a restart.
public class PersistenceTests
{
    [Fact]
    public void SavedValuesAreReadBackOnTheNextStart()
    {
        // Called before either Run, so both loads use the same file.
        Game.NewSave();
        Game.Run(() =>
        {
            Game.Start();
            Assert.Equal(2000, GameData.coinCount);
            GameData.saveCoinCount(1234);
            GameData.saveMedical(9);
            GameData.saveGunBActivate(2, true);
            GameData.saveGunBulletsClip(0, 7);
            // The level is saved for curMap, so map 2 gets 5 while map 1 keeps 1.
            GameData.curMap = 2;
            GameData.saveLevelDefaultMode(5);
            GameData.saveGameMode(GameMode.Custom);
            GameData.saveSensitivityValue(0.8f);
            GameData.saveTerroristsIntelligent(40);
            GameData.saveGCount(12);
            GameData.saveCurSelectedGun(2);
        });
        Game.Run(() =>
        {
            Game.Start();
            Assert.Equal(1234, GameData.coinCount);
            Assert.Equal(9, GameData.medicalCount);
            Assert.True(GameData.gunBActivate[2]);
            Assert.Equal(7, GameData.gunsBulletsClip[0]);
            Assert.Equal(5, GameData.level_DefaultMode_MAP2);
            Assert.Equal(1, GameData.level_DefaultMode_MAP1);
            Assert.Equal(GameMode.Custom, GameData.curMode);
            Assert.Equal(0.8f, GameData.sensitivityValue);
            Assert.Equal(40, GameData.terroristsIntelligent);
            Assert.Equal(12, GameData.gCount_CustomMode);
            Assert.Equal(2, GameData.curSelectedGun);
            // The menu shows the read-back gun and coins.
            Assert.Contains("MenuGun2", Game.Screen);
            Assert.Contains("MenuCoinsCount \"1234\"", Game.Screen);
        });
    }

    [Fact]
    public void PaidGunOneIsNotReadBackFromSavedData()
    {
        Game.NewSave();
        // The file holds one key=value per line; gunBActivate1 is ignored on read while
        // gunBActivate2 is honoured, and the payment-only flags stay off.
        System.IO.File.WriteAllText(System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"), "gunBActivate1=1\ngunBActivate2=1\n");
        Game.Run(() =>
        {
            Game.Start();
            Assert.False(GameData.gunBActivate[1]);
            Assert.True(GameData.gunBActivate[2]);
            Assert.False(GameData.bGameActivate || GameData.bBuyedLb || GameData.mapBActivate[1]);
        });
    }

    [Fact]
    public void TapsHitOnlyActiveEnabledTexturesUnderTheFinger() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        // At the default 800x480, a tap at (190, 240) falls on Map1 and one at (50, 240) does not.
        var map = UnityEngine.GameObject.Find("Map1").GetComponent<UnityEngine.GUITexture>();
        UnityEngine.Input.Tap(new UnityEngine.Vector2(190, 240));
        Assert.True(GameData.hitGuiTexture(map));
        // A disabled texture is not hit even under the finger.
        map.enabled = false;
        Assert.False(GameData.hitGuiTexture(map));
        map.enabled = true;
        UnityEngine.Input.Tap(new UnityEngine.Vector2(50, 240));
        Assert.False(GameData.hitGuiTexture(map));
        // Once Map1 opens the store, the menu's texture no longer counts as hit.
        Game.Do("tap Map1");
        UnityEngine.Input.Tap(new UnityEngine.Vector2(190, 240));
        Assert.False(GameData.hitGuiTexture(map));
        Assert.Equal(GameState.GAMESTORE, GameData.gameState);
    });
}
