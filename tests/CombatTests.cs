/*
 * Plays rounds end to end through the Game harness and checks game state, printed lines and screen
 * text. Each test starts from Game.NewSave and Game.Start, usually opens map 1 with the Map1 and
 * StorePlay taps, and waits 4.1 s before reading objects tagged Gangsters. Game.Do runs scripted
 * taps, keys and waits and returns what was printed meanwhile, which is where sound lines are
 * searched; Game.Screen holds the labels. Static fields such as Msg.bShowMsg, Player.lifeValue and
 * GameSniper.crossFireState are set directly to hold gangsters still or force a situation.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Shooting, the grenade, the gangsters' fight, waves and levels.
public class CombatTests
{
    /// <summary>
    /// The gun index is saved before Game.Start so the round opens with it; the array holds
    /// whatever is tagged Gangsters once the 4.1 s wait ends, and a killed one's tag later reads
    /// GangstersDeath.
    /// </summary>
    static GameObject[] StartWave(int gun = 0)
    {
        Game.NewSave();
        GameData.saveCurSelectedGun(gun);
        Game.Start();
        Game.Do("tap Map1", "tap StorePlay", "wait 4.1");
        return GameObject.FindGameObjectsWithTag("Gangsters");
    }

    /// <summary>Holds the gangsters still (as an open dialog does) while the player aims.</summary>
    static void AimStill(GameObject target)
    {
        // The flag is cleared before returning, so the shot and waits that follow run with
        // gangsters acting as usual.
        Msg.bShowMsg = true;
        Game.Aim(target.transform.position);
        Msg.bShowMsg = false;
    }

    /// <summary>
    /// Returns the printed output of one fire tap so callers can look for sound lines.
    /// </summary>
    static string Fire() => Game.Do("tap FireButton");

    [Fact]
    public void HeadHitKillsAndPaysMoreBodyHitsHurtByThePower() => Game.Run(() =>
    {
        var gangsters = StartWave();
        Game.Do("wait 1");
        AimStill(gangsters[0].GetComponent<GangsterS>().headObj);
        var printed = Fire();
        Assert.Contains("sound: niceSound", printed);
        Assert.Contains("sound: dieClips", printed);
        Assert.Equal("GangstersDeath", gangsters[0].tag);
        // The head kill pays 130, as KillMsgText shows, so 2130 is the fresh save's coins plus
        // 130; the body kill below adds 100, giving 2230.
        Assert.Equal(2130, GameData.coinCount);
        Assert.Contains("KillMsgText \"130\"", Game.Screen);
        Assert.Contains("Headshot", Game.Screen);
        // The kill also leaves the static crossfire state at CrossFire, as a plain ApplyDamage
        // message does in GangsterTests.
        Assert.Equal(CrossFireState.CrossFire, GameSniper.crossFireState);

        // One second between shots; the rate-limit test shows a tap with no time since the last
        // shot fires nothing.
        Game.Do("wait 1");
        // Picks a living gangster the camera sees directly: the line cast must stop first on a
        // collider whose parent is that gangster, so cover or another gangster cannot take the
        // shot.
        var other = gangsters.First(g => g.tag == "Gangsters" && Physics.Linecast(Camera.main.transform.position, g.GetComponent<GangsterS>().bfObj.transform.position, out var hit)
            && hit.collider.transform.parent == g.transform);
        AimStill(other.GetComponent<GangsterS>().bfObj);
        Assert.Contains("sound: hit", Fire());
        Assert.Contains("EnemyBlood 0.2", Game.Screen);
        Assert.Equal("Gangsters", other.tag);
        Assert.Equal(3, GameData.gunBullets[0]);
        Game.Do("wait 1");
        AimStill(other.GetComponent<GangsterS>().bfObj);
        Fire();
        Assert.Equal("GangstersDeath", other.tag);
        Assert.Equal(2230, GameData.coinCount);
        Assert.Contains("KillMsgText \"100\"", Game.Screen);
        // The blood readout goes with the gangster's death, and the wait below shows the kill
        // message leaves within two seconds.
        Assert.DoesNotContain("EnemyBlood", Game.Screen);
        Game.Do("wait 2");
        Assert.DoesNotContain("KillMsgText", Game.Screen);
    });

    [Fact]
    public void WallHitsLeaveAnEffectAndShootingAMedicalHeals() => Game.Run(() =>
    {
        StartWave();
        AimStill(GameObject.Find("Wall"));
        Fire();
        Assert.NotNull(GameObject.Find("HitWallEffect(Clone)"));
        Game.Do("wait 1.1");
        Assert.Null(GameObject.Find("HitWallEffect(Clone)"));
        // Lowered to 30 so the medkit's effect shows as a rise to 100.
        Player.lifeValue = 30;
        AimStill(GameObject.Find("Medical"));
        Assert.Contains("sound: drinkMedkit", Fire());
        Assert.Equal(100, Player.lifeValue);
        Assert.Null(GameObject.Find("Medical"));
        Assert.Contains("LifeRefilled", Game.Screen);
    });

    [Fact]
    public void RateLimitReloadNoClipsScopeAndKeyboardMovement() => Game.Run(() =>
    {
        StartWave(6);
        // Two taps with no time between leave gun 6 at 6 rounds, and one more after 0.1 s leaves
        // 5, so 0.1 s already covers the interval between shots; the reload then brings the
        // magazine to 7 with 4 in gunsBulletsClip[6].
        Game.Do("tap FireButton", "tap FireButton");
        Assert.Equal(6, GameData.gunBullets[6]);
        Game.Do("wait 0.1", "tap FireButton");
        Assert.Equal(5, GameData.gunBullets[6]);
        Game.Do("tap Reload", "wait 2.1");
        Assert.Equal(7, GameData.gunBullets[6]);
        Assert.Equal(4, GameData.gunsBulletsClip[6]);

        // With no spare clips and an empty magazine the shot has nothing to fire or reload from,
        // so it only plays dryFireClip and shows BuyClipTip.
        GameData.saveGunBulletsClip(6, 0);
        GameData.gunBullets[6] = 0;
        var printed = Fire();
        Assert.Contains("sound: dryFireClip", printed);
        Assert.Contains("BuyClipTip", Game.Screen);
        Assert.Equal(0, GameData.gunBullets[6]);

        Game.Do("tap SwitchShoot");
        Assert.False(Player.bSight);
        // After two SwitchWeapon taps a second apart, gun 0 is the only Gun object left, and its
        // SwitchShoot toggles the scope: fov goes to GameData.fov, then back to 60.
        Game.Do("tap SwitchWeapon", "wait 1", "tap SwitchWeapon", "wait 1", "tap SwitchShoot");
        Assert.True(Player.bSight);
        Assert.Equal(GameData.fov, Camera.main.fov);
        Assert.True(GameObject.Find("Sight"));
        Game.Do("tap SwitchShoot");
        Assert.Equal(60, Camera.main.fov);
        Assert.Equal(0, Assert.Single(Enumerable.Range(0, 8).Where(i => GameObject.Find("Gun" + i))));

        // W held 1 s moves the player 5 units along z and D for 0.5 s moves it 2.5 along x, about
        // 5 units a second; S for 1 s and A for 0.5 s bring it back within 0.3 of the origin.
        var player = GameObject.Find("_Player").transform;
        Game.Do("key W 1");
        Assert.Equal(5f, player.position.z, 1);
        Game.Do("key D 0.5");
        Assert.Equal(2.5f, player.position.x, 1);
        Game.Do("key S 1", "key A 0.5");
        Assert.True(player.position.magnitude < 0.3f);
    });

    [Fact]
    public void GrenadeFliesAlongTheViewAndBlastsWithinFiveUnits() => Game.Run(() =>
    {
        var gangsters = StartWave(7);
        // Left on for the whole test, holding the gangsters at z 8 and z 20 while the grenade
        // flies.
        Msg.bShowMsg = true;
        gangsters[0].transform.position = new Vector3(0, 0, 8);
        gangsters[1].transform.position = new Vector3(0, 0, 20);
        Player.lifeValue = 50;
        GameObject.Find("_Player").GetComponent<Player>().shootPos = null;
        Game.Do("wait 1");
        var printed = Game.Do("tap FireButton", "wait 1.35");
        Assert.Contains("sound: grenadeWarn", printed);
        var bomb = GameObject.Find("Bomb(Clone)");
        Assert.NotNull(bomb);
        Game.Do("wait 0.2");
        Assert.True(bomb.transform.position.z > 2);
        // By now the bomb has become a blast: the gangster at z 8 is dead, with a Rigidbody and no
        // NavMeshAgent, while the one at z 20 is still tagged Gangsters.
        Game.Do("wait 1");
        Assert.Null(GameObject.Find("Bomb(Clone)"));
        Assert.NotNull(GameObject.Find("BombBlast(Clone)"));
        Assert.Equal("GangstersDeath", gangsters[0].tag);
        Assert.NotNull(gangsters[0].GetComponent<Rigidbody>());
        Assert.Null(gangsters[0].GetComponent<NavMeshAgent>());
        Assert.Equal("Gangsters", gangsters[1].tag);
        Assert.Equal(100, Player.lifeValue);
        Assert.Null(GameObject.Find("Medical"));
        Assert.Equal(0, GameData.gunBullets[7]);
    });
}

public class GangsterTests
{
    /// <summary>
    /// Same entry as StartWave without choosing a gun, returning each gangster's GangsterS.
    /// </summary>
    static GangsterS[] Wave()
    {
        Game.NewSave();
        Game.Start();
        Game.Do("tap Map1", "tap StorePlay", "wait 4.1");
        return GameObject.FindGameObjectsWithTag("Gangsters").Select(g => g.GetComponent<GangsterS>()).ToArray();
    }

    [Fact]
    public void GangstersPatrolUntilHitThenFightWithinTheLimitTakeCoverShootAndReload() => Game.Run(() =>
    {
        var gangsters = Wave();
        var start = gangsters.Select(g => g.transform.position).ToArray();
        Game.Do("wait 8");
        Assert.All(gangsters, g => Assert.Equal(GangsterStateS.Idle, g.gState));
        // IndexOf pairs each gangster with its own start, both arrays sharing one order.
        Assert.Contains(gangsters, g => Vector3.Distance(g.transform.position, start[System.Array.IndexOf(gangsters, g)]) > 1);
        Assert.Equal(100, Player.lifeValue);

        // The gangsters are looked up again after the broadcast and the 4.1 s wait, since those
        // then present need not be the objects in the earlier array.
        gangsters[0].gameObject.SendMessage("ApplyDamage", false);
        Assert.Equal(CrossFireState.CrossFire, GameSniper.crossFireState);
        Messenger.Broadcast("makeGangstersWaveDefaultMode");
        Game.Do("wait 4.1");
        gangsters = GameObject.FindGameObjectsWithTag("Gangsters").Select(g => g.GetComponent<GangsterS>()).ToArray();
        Assert.Equal(4, gangsters.Length);
        // Of the four, one fights, as fightingGCount says, and the other three hide.
        Assert.Equal(1, GangsterS.fightingGCount);
        Assert.Single(gangsters, g => g.gState == GangsterStateS.Fighting);
        Assert.Equal(3, gangsters.Count(g => g.gState == GangsterStateS.Hide));

        var fighter = gangsters.Single(g => g.gState == GangsterStateS.Fighting);
        bool reloaded = false, foughtAgain = false, shotAt = false;
        // Steps 0.02 s at a time, at most 2000 steps or 40 s, until the fighter has been seen in
        // Reload and then in Fighting again, noting any gun sound printed on the way.
        for (int i = 0; i < 2000 && !foughtAgain; i++)
        {
            var printed = Game.Do("wait 0.02");
            shotAt |= printed.Contains("sound: Ak47Shoot") || printed.Contains("sound: Shoot");
            reloaded |= fighter.gState == GangsterStateS.Reload;
            foughtAgain = reloaded && fighter.gState == GangsterStateS.Fighting;
        }
        Assert.True(shotAt);
        Assert.True(foughtAgain);
        Assert.True(Player.lifeValue < 100);
        Assert.Contains(gangsters, g => g.gState == GangsterStateS.ReadyFight);
    });

    [Fact]
    public void BlockedSightSendsAGangsterSearchingAndDeathPlaysItsClip() => Game.Run(() =>
    {
        // Forces a fight: crossfire on, the gangster in Fighting with the shooting mode that
        // matches its active gun object, then moved to (-6, 0, 13).
        var g = Wave()[0];
        GameSniper.crossFireState = CrossFireState.CrossFire;
        g.gState = GangsterStateS.Fighting;
        g.gFighting = g.ak47Obj.active ? FIGHTING.Stand_ShootFront_AK47 : FIGHTING.Stand_ShootFront_ShotGun;
        g.transform.position = new Vector3(-6, 0, 13);
        // Up to 200 steps of 0.02 s, 4 s in all, for the switch to FindingPlayer.
        for (int i = 0; i < 200 && g.gState != GangsterStateS.FindingPlayer; i++) Game.Do("wait 0.02");
        Assert.Equal(GangsterStateS.FindingPlayer, g.gState);

        // Printed captures what the message itself prints and the 0.3 s wait adds what follows, so
        // the death sound is found whichever prints it.
        var printed = Game.Printed(() => g.gameObject.SendMessage("ApplyDamage", true)) + Game.Do("wait 0.3");
        Assert.Equal(GangsterStateS.Die, g.gState);
        Assert.Contains("sound: dieClips", printed);
        Assert.Contains(new[] { "die_crouch_AK47", "die_crouch_ShotGun", "die_frontdown", "die_backdown", "die_leftdown", "die_rightdown" }, g.animation.IsPlaying);
        // ApplyDamage with true pays the same 130 as the head kill in CombatTests.
        Assert.Contains("KillMsgText \"130\"", Game.Screen);
    });
}

public class ProgressTests
{
    /// <summary>
    /// Sends ApplyDamage with true to each gangster present and returns what was printed meanwhile.
    /// </summary>
    static string KillAll() => Game.Printed(() =>
    {
        foreach (var g in GameObject.FindGameObjectsWithTag("Gangsters")) g.SendMessage("ApplyDamage", true);
    });

    [Fact]
    public void LastOfAWaveBringsTheNextAndLastOfTheLevelWinsAndSavesItsLevel() => Game.Run(() =>
    {
        Game.NewSave();
        Game.Start();
        Game.Do("tap Map1", "tap StorePlay", "wait 4.1");
        // Level 1 has 4 gangsters; killing them all and waiting 2.1 s passes it, raising the level
        // to 2 and saving 2 under level_DefaultMode_MAP1.
        Assert.Equal(4, GameData.gCountOneLevel_DefaultMode);
        KillAll();
        Assert.Contains("sound: nextLevel", Game.Do("wait 2.1"));
        Assert.Contains("LevelPassed", Game.Screen);
        Assert.Equal(2, GameData.level_DefaultMode);
        Assert.Equal(2, PlayerPrefs.GetInt("level_DefaultMode_MAP1", 0));

        Game.Do("tap OkBtn", "wait 4.1");
        Assert.Contains("Level \"2\"", Game.Screen);
        Assert.Equal(5, GameData.gCountOneLevel_DefaultMode);
        int first = GameObject.FindGameObjectsWithTag("Gangsters").Length;
        var printed = KillAll() + Game.Do("wait 0.1");
        // Level 2's five may all come in the first wave; only when fewer came does the test expect
        // a second wave holding the rest, 5 - first.
        if (first < 5)
        {
            Assert.Contains("WaveLabel \"2\"", Game.Screen);
            Assert.Contains("sound: nextWave", printed);
            Game.Do("wait 4.1");
            Assert.Equal(5 - first, GameObject.FindGameObjectsWithTag("Gangsters").Length);
            KillAll();
        }
        Game.Do("wait 2.1");
        Assert.Contains("LevelPassed", Game.Screen);
        Assert.Equal(3, GameData.level_DefaultMode_MAP1);

        // On a map with fewer spawn points than the wave, each point takes one enemy.
        Game.Do("tap OkBtn", "tap PlayBack", "tap Map1", "tap StorePlay");
        // Destroys every GangstersPoint1 after the first three before the wait lets the wave
        // spawn.
        foreach (var point in GameObject.FindGameObjectsWithTag("GangstersPoint1").Skip(3)) Object.Destroy(point);
        Assert.DoesNotContain("exception", Game.Do("wait 4.1"));
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Gangsters").Length);
    });

    [Fact]
    public void CustomModeEndsAfterItsEnemyCount() => Game.Run(() =>
    {
        Game.NewSave();
        GameData.saveGameMode(GameMode.Custom);
        GameData.saveGCount(6);
        Game.Start();
        Game.Do("tap Map1", "tap StorePlay", "wait 4.1");
        Assert.DoesNotContain("Level \"", Game.Screen);
        int killed = 0;
        // Counts each wave before killing it; while fewer than 6 have died it waits 0.1 s plus 4
        // s, the same 4.1 s as a fresh start, for the next wave, whose number must show in
        // WaveLabel.
        for (int wave = 1; killed < 6; wave++)
        {
            Assert.Contains("WaveLabel \"" + wave + "\"", Game.Screen);
            killed += GameObject.FindGameObjectsWithTag("Gangsters").Length;
            KillAll();
            Game.Do("wait 0.1");
            if (killed < 6) Game.Do("wait 4");
        }
        Assert.Equal(6, killed);
        Assert.Contains("sound: nextLevel", Game.Do("wait 2.1"));
        Assert.Contains("CustomPassed", Game.Screen);
        // The custom round leaves map 1's saved default-mode level at 1.
        Assert.Equal(1, GameData.level_DefaultMode_MAP1);
        Game.Do("tap OkBtn", "wait 4.1");
        Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Gangsters"));
    });
}
