/*
 * Plays rounds through StartRound, which opens Map1 on a new save and taps play, then drives time
 * with wait, taps and drags and reads the printed screen, printed sounds and the Player, GameData
 * and Camera statics. Some tests broadcast Messenger messages directly to raise notices, dialogs,
 * camera shake and sounds without playing up to them. Each test runs in a fresh load, so per-run
 * counts such as the guide's rounds start from zero.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The round's start, the HUD, death, notices, dialog buttons, looking
// around, camera shake and sounds.
public class RoundTests
{
    /// <summary>
    /// Returns what opening and starting the round printed, so callers can check its sounds.
    /// </summary>
    static string StartRound()
    {
        Game.NewSave();
        Game.Start();
        return Game.Do("tap Map1", "tap StorePlay");
    }

    /// <summary>
    /// The transform that drags turn and cover lowers.
    /// </summary>
    static Transform View => GameSniper.playerController;

    [Fact]
    public void RoundPlacesThePlayerDrawsTheGunAndSendsAWaveAfterFourSeconds() => Game.Run(() =>
    {
        var printed = StartRound();
        Assert.Contains("sound: nextWave", printed);
        Assert.Contains("WaveLabel \"1\"", Game.Screen);
        var player = GameObject.Find("_Player");
        Assert.Equal(GameObject.FindGameObjectWithTag("PlayerPos1").transform.position, player.transform.position);
        Assert.True(GameObject.Find("Gun0").active);
        Assert.False(GameObject.Find("Gun6"));
        Assert.Equal(100, Player.lifeValue);
        // Gangsters arrive at 4 s: none at 3.5 s, four at 4.0 s, each within 0.5 of a
        // GangstersPoint1 position.
        Game.Do("wait 3.5");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Gangsters"));
        Game.Do("wait 0.5");
        var points = GameObject.FindGameObjectsWithTag("GangstersPoint1").Select(p => p.transform.position).ToList();
        var gangsters = GameObject.FindGameObjectsWithTag("Gangsters");
        Assert.Equal(4, gangsters.Length);
        Assert.All(gangsters, g => Assert.Contains(points, p => Vector3.Distance(p, g.transform.position) < 0.5f));
        // One shot takes gun 0 from 5 bullets to 4.
        Assert.Contains("sound: AWPShoot", Game.Do("tap FireButton"));
        Assert.Equal(4, GameData.gunBullets[0]);
    });

    [Fact]
    public void HudCoverSwitchClipsMedkitsZoomAndBack() => Game.Run(() =>
    {
        StartRound();
        Assert.Contains("Ammo \"5/5\"", Game.Screen);
        Assert.Contains("LifeLabel \"100/100\"", Game.Screen);
        // Cover moves the player to (0, 0, -2) and drops the view from 1.6 to 0.9; switching
        // weapons keeps cover.
        Game.Do("wait 1", "tap NoHide");
        Assert.True(Player.bHide);
        Assert.Equal(new Vector3(0, 0, -2), GameObject.Find("_Player").transform.position);
        Assert.Equal(0.9f, View.position.y, 3);
        // Switching steps through guns 0, 6, 7 and back to 0; the first switch also counts one
        // game description shown.
        Game.Do("tap SwitchWeapon");
        Assert.Equal(6, GameData.curSelectedGun);
        Assert.True(GameObject.Find("Gun6").active);
        Assert.Contains("PlayGun6", Game.Screen);
        Assert.True(Player.bHide);
        Assert.Equal(1, GameData.showGameDescCount);
        Game.Do("wait 1", "tap Hide");
        Assert.False(Player.bHide);
        Assert.Equal(1.6f, View.position.y, 3);

        Game.Do("wait 1", "tap SwitchWeapon");
        Assert.Equal(7, GameData.curSelectedGun);
        Game.Do("wait 1", "tap SwitchWeapon");
        Assert.Equal(0, GameData.curSelectedGun);
        Assert.Contains("PlayGun0", Game.Screen);

        // The HUD clip button buys 5 clips for 250: clips go from 5 to 10, coins from 2000 to
        // 1750.
        Game.Do("tap BuyClipsHud");
        Assert.Equal(10, GameData.gunsBulletsClip[0]);
        Assert.Equal(1750, GameData.coinCount);

        // A medkit heals 90 to 100 and uses one; at full life it is not used; with none left the
        // tap buys 5 for 500, coins 1750 to 1250.
        Player.lifeValue = 90;
        Game.Do("tap UseMedkit");
        Assert.Equal(100, Player.lifeValue);
        Assert.Equal(2, GameData.medicalCount);
        Game.Do("tap UseMedkit");
        Assert.Equal(2, GameData.medicalCount);
        GameData.saveMedical(0);
        Game.Do("tap UseMedkit");
        Assert.Equal(5, GameData.medicalCount);
        Assert.Equal(1250, GameData.coinCount);

        // Sight shows a zoom slider at 0.5 and hides PlayBack; sliding to 1 narrows the fov to 47,
        // and leaving sight restores 60.
        Game.Do("wait 1", "tap SwitchShoot");
        Assert.True(Player.bSight);
        Assert.Contains("Zoom 0.5", Game.Screen);
        Assert.DoesNotContain("PlayBack", Game.Screen);
        Game.Do("slide Zoom 1");
        Assert.Equal(47f, Camera.main.fov, 3);
        Game.Do("tap SwitchShoot", "wait 4");
        Assert.Equal(60f, Camera.main.fov, 3);
        Assert.DoesNotContain("Zoom", Game.Screen);
        // By now more than 4 s have passed, so the wave is out.
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Gangsters"));

        // Leaving the round clears the gangsters and keeps the coins as spent.
        Game.Do("tap PlayBack", "wait 0.1");
        Assert.Equal(GameState.GAMEMENU, GameData.gameState);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Gangsters"));
        Assert.Contains("MenuCoinsCount \"1250\"", Game.Screen);
    });

    [Fact]
    public void GuideShowsOnTheFirstTwoRoundsOnly() => Game.Run(() =>
    {
        StartRound();
        Assert.Contains("Guide", Game.Screen);
        // The guide hides after 8 s and shows on the first two rounds only.
        Game.Do("wait 8.1");
        Assert.DoesNotContain("Guide", Game.Screen);
        Game.Do("tap PlayBack", "tap Map1", "tap StorePlay");
        Assert.Contains("Guide", Game.Screen);
        Game.Do("tap PlayBack", "tap Map1", "tap StorePlay");
        Assert.DoesNotContain("Guide", Game.Screen);
    });

    [Fact]
    public void EmptyIconsBlinkUntilRefilled() => Game.Run(() =>
    {
        StartRound();
        GameData.saveMedical(0);
        // With no medkits the icon's colour differs between samples 0.6 s apart; the clip icon,
        // not empty, stays gray, as does the medkit icon once refilled.
        Game.Do("wait 0.6");
        var medkit = GameObject.Find("UseMedkit").GetComponent<GUITexture>();
        var first = medkit.color;
        Game.Do("wait 0.6");
        Assert.NotEqual(first, medkit.color);
        Assert.Equal(Color.gray, GameObject.Find("BuyClipsHud").GetComponent<GUITexture>().color);
        GameData.saveMedical(2);
        Game.Do("wait 0.1");
        Assert.Equal(Color.gray, medkit.color);
    });

    [Fact]
    public void DeathShowsTheFailDialogAndOkGoesBackToTheMenu() => Game.Run(() =>
    {
        StartRound();
        // 150 damage against 100 life clamps at 0 and ends the round; the fail dialog offers only
        // OK.
        GameObject.Find("_Player").SendMessage("ApplyDamage", 150f);
        Assert.Equal(0, Player.lifeValue);
        Assert.True(Player.bGameOver);
        Assert.Contains("Failed \"you died\"", Game.Screen);
        Assert.DoesNotContain("CloseBtn", Game.Screen);
        Game.Do("tap OkBtn");
        Assert.Equal(GameState.GAMEMENU, GameData.gameState);
        Assert.DoesNotContain("Failed", Game.Screen);
    });

    [Fact]
    public void NoticesShowTheirPanelAndTextThenHideAfterSixSeconds() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        string[] panels = { "NoCoins", "InputNoZero", "BuySuccess", "BuyClipTip", "GameActivated", "GiftBought" };
        // Notice ids 0 to 5 pick the panels in this order; exactly one panel shows with its text,
        // still up at 5.9 s and gone at 6.1 s.
        for (int id = 0; id < panels.Length; id++)
        {
            var printed = Game.Do();
            Messenger<int, string>.Broadcast("showMsg", id, "n" + id);
            Game.Do("wait 0.1");
            Assert.Contains(panels[id], Game.Screen);
            Assert.Contains("NoticeText \"n" + id + "\"", Game.Screen);
            Assert.Single(panels, p => Game.Screen.Contains(p + " \""));
            Game.Do("wait 5.8");
            Assert.Contains(panels[id], Game.Screen);
            Game.Do("wait 0.2");
            Assert.DoesNotContain(panels[id], Game.Screen);
            Assert.DoesNotContain("NoticeText", Game.Screen);
        }
    });

    [Fact]
    public void GiftDialogButtonsAndTheWinDialogOk() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        Game.Do("tap LbBtn");
        Assert.Contains("GiftDesc", Game.Screen);
        // The gift's Buy sends an unpaid pay request, so bBuyedLb stays false.
        Assert.Contains("pay request: coins1wgift -> unpaid", Game.Do("tap Buy"));
        Assert.False(GameData.bBuyedLb);
        Game.Do("tap CloseBtn");
        Assert.DoesNotContain("GiftDesc", Game.Screen);

        Game.Do("tap Map1", "tap StorePlay");
        // The level-passed dialog is raised by message; its OK starts the next gangsters and
        // clears bGameOver.
        Messenger<MSGSHOW>.Broadcast("PopMsg", MSGSHOW.LevelModeGameOverSucess);
        Game.Do("wait 0.1");
        Assert.Contains("LevelPassed", Game.Screen);
        var printed = Game.Do("tap OkBtn");
        Assert.Contains("makeGangsters", printed);
        Assert.False(Player.bGameOver);
        Assert.DoesNotContain("LevelPassed", Game.Screen);
    });

    [Fact]
    public void DragTurnsTheViewButNotFromTheRightEdge() => Game.Run(() =>
    {
        StartRound();
        // At width 800 with fov 60 and sensitivity 0.5, Aim's rate is 800/800 × 60 × 0.0167 × 0.5
        // ≈ 0.5° per pixel, so 20 px right turns 10° and 10 px down pitches to 355 with no roll.
        Game.Do("drag 400 240 420 240");
        Assert.Equal(10f, View.eulerAngles.y, 0);
        Game.Do("drag 400 240 400 250");
        Assert.Equal(355f, View.eulerAngles.x, 0);
        Assert.True(View.eulerAngles.z < 0.01f || View.eulerAngles.z > 359.99f);
        float yaw = View.eulerAngles.y;
        // A drag starting at x 780 near the right edge turns nothing; after PlayBack, drags turn
        // nothing either.
        Game.Do("drag 780 240 700 240");
        Assert.Equal(yaw, View.eulerAngles.y, 2);
        Game.Do("drag 400 240 440 240");
        Assert.Equal(yaw + 20, View.eulerAngles.y, 0);
        Game.Do("tap PlayBack", "drag 400 240 500 240");
        Assert.Equal(yaw + 20, View.eulerAngles.y, 0);
    });

    [Fact]
    public void ShakeCameraShearsTheProjectionForThreeSeconds() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        var still = Camera.main.projectionMatrix;
        // The shake changes the projection's m01 and restores the exact matrix by 3.2 s.
        Messenger.Broadcast("ShakeCamera");
        Game.Do("wait 0.2");
        Assert.NotEqual(still.m01, Camera.main.projectionMatrix.m01);
        Game.Do("wait 3");
        Assert.Equal(still, Camera.main.projectionMatrix);
    });

    [Fact]
    public void SoundsPlayForEachEventAndSoundOffMutesThem() => Game.Run(() =>
    {
        // Six seconds into a round the button, wave, scene and radio sounds have all played.
        var printed = StartRound() + Game.Do("wait 6");
        foreach (var clip in new[] { "button", "nextWave", "sceneSound", "radio" }) Assert.Contains("sound: " + clip, printed);
        // Each message name must print the clip paired with it, with a 1.1 s wait between
        // broadcasts.
        foreach (var (message, clip) in new[] { ("dryFire", "dryFireClip"), ("DrinkMedkitSound", "drinkMedkit"), ("MoneyTakeSound", "moneyTake"),
            ("SwitchShotSound", "switchShot"), ("PlayNextLevelSound", "nextLevel"), ("PlayHit", "hit"), ("PlayGrenadeWarn", "grenadeWarn"), ("PlayNiceSound", "niceSound") })
        {
            Assert.Contains("sound: " + clip, Game.Printed(() => Messenger.Broadcast(message)));
            Game.Do("wait 1.1");
        }
        // Life 40 starts the heartbeat within 0.1 s.
        Player.lifeValue = 40;
        Assert.Contains("sound: heart_beatSound", Game.Do("wait 0.1"));
        GameData.isSound = false;
        // With isSound off, messages, a weapon switch, 20 s of play and leaving print no sound.
        Assert.DoesNotContain("sound:", Game.Printed(() => { Messenger.Broadcast("dryFire"); Messenger.Broadcast("PlayHit"); }) + Game.Do("tap SwitchWeapon", "wait 20", "tap PlayBack"));
    });
}
