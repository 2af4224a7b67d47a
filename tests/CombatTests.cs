using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 12-15: shooting, the grenade, the gangsters' fight, waves and levels.
public class CombatTests
{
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
        Msg.bShowMsg = true;
        Game.Aim(target.transform.position);
        Msg.bShowMsg = false;
    }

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
        Assert.Equal(2130, GameData.coinCount);
        Assert.Contains("KillMsgText \"130\"", Game.Screen);
        Assert.Contains("Headshot", Game.Screen);
        Assert.Equal(CrossFireState.CrossFire, GameSniper.crossFireState);

        Game.Do("wait 1");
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
        Game.Do("tap FireButton", "tap FireButton");
        Assert.Equal(6, GameData.gunBullets[6]);
        Game.Do("wait 0.1", "tap FireButton");
        Assert.Equal(5, GameData.gunBullets[6]);
        Game.Do("tap Reload", "wait 2.1");
        Assert.Equal(7, GameData.gunBullets[6]);
        Assert.Equal(4, GameData.gunsBulletsClip[6]);

        GameData.saveGunBulletsClip(6, 0);
        GameData.gunBullets[6] = 0;
        var printed = Fire();
        Assert.Contains("sound: dryFireClip", printed);
        Assert.Contains("BuyClipTip", Game.Screen);
        Assert.Equal(0, GameData.gunBullets[6]);

        Game.Do("tap SwitchShoot");
        Assert.False(Player.bSight);
        Game.Do("tap SwitchWeapon", "wait 1", "tap SwitchWeapon", "wait 1", "tap SwitchShoot");
        Assert.True(Player.bSight);
        Assert.Equal(GameData.fov, Camera.main.fov);
        Assert.True(GameObject.Find("Sight"));
        Game.Do("tap SwitchShoot");
        Assert.Equal(60, Camera.main.fov);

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
        Msg.bShowMsg = true;
        gangsters[0].transform.position = new Vector3(0, 0, 8);
        gangsters[1].transform.position = new Vector3(0, 0, 20);
        Player.lifeValue = 50;
        Game.Do("wait 1");
        var printed = Game.Do("tap FireButton", "wait 1.35");
        Assert.Contains("sound: grenadeWarn", printed);
        var bomb = GameObject.Find("Bomb(Clone)");
        Assert.NotNull(bomb);
        Game.Do("wait 0.2");
        Assert.True(bomb.transform.position.z > 2);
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
