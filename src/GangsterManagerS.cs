/*
 * Spawns enemy waves in response to named Messenger broadcasts. makeGangsters resets the round's
 * counters and shared point data, then starts the first wave. Each wave method chooses how many
 * enemies may fight at once, announces the wave number and sound, and schedules
 * makeGangstersWaveDelay four seconds later. That method clears old bodies and spawns the gangster
 * prefab at distinct random spawn points. Counters are shared through static fields on GameData
 * and GangsterS.
 */
using UnityEngine;
using System.Collections;

public class GangsterManagerS : MonoBehaviour {
    public Transform gangster;
    /// <summary>
    /// Reset to 0 by makeGangsters and incremented before each showWave broadcast, so the first
    /// wave shows "1".
    /// </summary>
    int curWave;

    // Use this for initialization
    void Start () {
        // Wave starts and round results are triggered by these broadcasts rather than by direct
        // calls.
        Messenger.AddListener("makeGangstersWaveCustomMode", makeGangstersWaveCustomMode);
        Messenger.AddListener("makeGangstersWaveDefaultMode", makeGangstersWaveDefaultMode);
        Messenger.AddListener("makeGangstersLevel", makeGangstersLevel);
        Messenger.AddListener("makeGangsters", makeGangsters);
        Messenger.AddListener("makeGangstersCustom", makeGangstersCustom);
    }
	
	// Update is called once per frame
    void Update()
    {
    }

    public void makeGangsters()
    {
        Debug.Log("makeGangsters");
        GangsterS.gangsterPoints = null;
        GangsterS.hidePoints = null;
        Player.bHide = false;
        if (GameData.curMode == GameMode.DefaultMode)
        {
            curWave = 0;
            GameData.gCountKilled_DefaultMode = 0;
            GameSniper.crossFireState = CrossFireState.None;

            // The round's total enemy count is 3 plus the level, so level 10 gives 13. Only when
            // bGameActivate is set is it capped at 500.
            if(!GameData.bGameActivate)
                GameData.gCountOneLevel_DefaultMode = 3 + GameData.level_DefaultMode;
            else
            {
                GameData.gCountOneLevel_DefaultMode = 3 + GameData.level_DefaultMode;
                if (GameData.gCountOneLevel_DefaultMode > 500)
                    GameData.gCountOneLevel_DefaultMode = 500;
            }
        }
        else {
            curWave = 0;
            GameData.gCountKilled_CustomMode = 0;
            GameSniper.crossFireState = CrossFireState.None;
        }
        
        if (GameData.curMode == GameMode.DefaultMode)
            makeGangstersWaveDefaultMode();
        else
            makeGangstersWaveCustomMode();
    }

    public void makeGangstersLevel()
    {
        Messenger<MSGSHOW>.Broadcast("PopMsg", MSGSHOW.LevelModeGameOverSucess);
        // Stores the next level.
        GameData.saveLevelDefaultMode(GameData.level_DefaultMode+1);
        Messenger.Broadcast("updatePlayData");
    }

    public void makeGangstersWaveDefaultMode()
    {
        // The cap reads the per-wave count rolled for the previous wave, because
        // makeGangstersWaveDelay rerolls it only after this runs.
        float maxFighting = GameData.level_DefaultMode * 0.1f + 1;
        if (maxFighting > GameData.gCountOneWave_DefaultMode)
            maxFighting = GameData.gCountOneWave_DefaultMode;
        // maxFighting is a float, so the float overload of Random.Range is used (max inclusive)
        // and the cast truncates. For example, level 15 gives 2.5, so 1 or 2 enemies fight at once.
        GangsterS.fightingGCount = (int)Random.Range(1, maxFighting);
        curWave++;
        Messenger<string>.Broadcast("showWave", ""+curWave);
        Messenger.Broadcast("PlayNextWaveSound");

        // Invoke looks up the method by its string name, so renaming makeGangstersWaveDelay stops
        // spawning without any compile error.
        this.Invoke("makeGangstersWaveDelay", 4);
    }

    void makeGangstersWaveDelay()
    {
        int tempGCount,tempCount;
        if (GameData.curMode == GameMode.DefaultMode)
        {
            // The integer overload of Random.Range excludes its maximum, so each wave rolls 4 or
            // 5.
            GameData.gCountOneWave_DefaultMode = Random.Range(4, 6);
            // Enemies still owed this round: the total minus those killed.
            tempCount = GameData.gCountOneLevel_DefaultMode - GameData.gCountKilled_DefaultMode;
            tempGCount = GameData.gCountOneWave_DefaultMode;
        }
        else {
            GameData.gCountOneWave_CustomMode = Random.Range(4, 6);
            tempCount = GameData.gCount_CustomMode - GameData.gCountKilled_CustomMode;
            tempGCount = GameData.gCountOneWave_CustomMode;
        }
        int waveCount;
        // Takes the smaller of the roll and the remainder. With 13 total, 10 killed and a roll of
        // 5, the wave has 3. A negative remainder makes the spawn loop run zero times.
        if (tempGCount > tempCount)
            waveCount = tempCount;
        else
            waveCount = tempGCount;


        // Existing live and dead gangster objects are removed before the new wave is placed.
        GangsterS.ResetGangster();
        clearDieGangsters();

        // Spawn points are tagged per map, so the tag name includes the current map.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("GangstersPoint"+GameData.curMap);
        if (gos.Length <= 0)
            return;
        // A wave holds no more enemies than the map has spawn points; the rest come in later waves.
        if (waveCount > gos.Length)
            waveCount = gos.Length;

        // Each chosen point is removed from this list, so no two enemies in a wave share a point.
        ArrayList gangstersPointMatch = new ArrayList();
        gangstersPointMatch.Clear();
        foreach (GameObject go in gos)      //随机下一阶段的敌人点数据
        {
            gangstersPointMatch.Add(go);
        }
        for (int k = 0; k < waveCount; k++)
        {
            int n = Random.Range(0, gangstersPointMatch.Count);
            GameObject go = (GameObject)gangstersPointMatch[n];
            Instantiate(gangster, go.transform.position, Quaternion.identity);
            gangstersPointMatch.Remove(go);
        }
    }

    public void makeGangstersCustom()
    {
        Messenger<MSGSHOW>.Broadcast("PopMsg", MSGSHOW.CustomModeGameOverSucess);
        Messenger.Broadcast("updatePlayData");
    }

    public void makeGangstersWaveCustomMode()
    {
        float maxFighting = GameData.level_DefaultMode * 0.1f + 1;
        if (maxFighting > GameData.gCountOneWave_CustomMode)
            maxFighting = GameData.gCountOneWave_CustomMode;
        GangsterS.fightingGCount = (int)Random.Range(1, maxFighting);
        curWave++;
        Messenger<string>.Broadcast("showWave", "" + curWave);
        Messenger.Broadcast("PlayNextWaveSound");

        this.Invoke("makeGangstersWaveDelay", 4);
    }

    /// <summary>
    /// Destroys every object tagged as a dead or live gangster.
    /// </summary>
    void clearDieGangsters()
    {
        GameObject[] goDeads = GameObject.FindGameObjectsWithTag("GangstersDeath");
        foreach (GameObject go in goDeads)
        {
            Destroy(go);
        }
        GameObject[] goGangsters = GameObject.FindGameObjectsWithTag("Gangsters");
        foreach (GameObject go in goGangsters)
            Destroy(go);
    }
}
