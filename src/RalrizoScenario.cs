/*
 * Runs a test scenario: on start it applies auto research, spawns the human hero, and starts a
 * coroutine that creates several wave descriptions for both players and spawns the Mastadont wave
 * once.
 */
using System.Collections;
using UnityEngine;

public class RalrizoScenario : NativeScenario
{
    public Node weaponDrop;
    public Transform weaponPrefab;

    protected override void StartScenario()
    {
        DevSetup.AutoResearch();
        SpawnHero(Player.Human, null);
        // The coroutine keeps running over later frames after StartScenario returns.
        StartCoroutine(MainScenario());
    }

    IEnumerator MainScenario()
    {
        new WaveInfo(MonsterKind.AlienWithGun, The.Players.Computer);
        new WaveInfo(MonsterKind.EntBoss, The.Players.Computer);
        new WaveInfo(MonsterKind.Ent, The.Players.Computer);
        new WaveInfo(MonsterKind.ScorpionBoss, The.Players.Computer);
        new WaveInfo(MonsterKind.Scorpion, The.Players.Computer);
        var w5 = new WaveInfo(MonsterKind.Mastadont, The.Players.Computer);
        new WaveInfo(MonsterKind.RevoGirl, The.Players.Human);
        new WaveInfo(MonsterKind.Airship, The.Players.Human);
        SpawnWave(w5, 1f, 1, 1f);
        yield return new WaitForSeconds(1f);
        // The loop runs exactly once, so the coroutine ends three seconds after the spawn.
        for (int i = 0; i < 1; i++)
        {
            yield return new WaitForSeconds(2f);
        }
    }
}
