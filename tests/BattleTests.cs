/*
 * Runs the battle scene from Program.BuildBattle frame by frame and checks troop spawning, the
 * points budget, jet launches, enemy waves, fighting, trench orders, masks and shots. QuietBattle
 * sets the tutorial flag so that no enemy waves interfere, and Spawn puts a copy of a prefab on
 * the battle line. Time advances with Engine.Run, whose durations add up within a test, and troops
 * are counted by tag with FindGameObjectsWithTag.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : EngineTest
{
    static GameObject Spawn(GameObject prefab, float x, float y = 0)
    {
        return Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    /// <summary>The battle scene without enemy waves, which the tutorial flag leaves unstarted.</summary>
    static LevelManager QuietBattle()
    {
        LevelManager level = Program.BuildBattle();
        level._tutorial = true;
        return level;
    }

    [Fact]
    public void EachSpawnButtonPutsItsOwnTroopOnAStartPointAndSpendsItsCost()
    {
        QuietBattle();
        Button[] buttons = Program.TroopNames.Select(n => Program.SpawnButton("SpawnTroop" + n, 50)).ToArray();
        Engine.Frame();
        // The battle starts with 500 points, which the text shows once a frame has run.
        Assert.Equal("500", GameManager.Instance._spawnPointsText.text);
        foreach (Button button in buttons)
        {
            button.onClick.Invoke();
        }
        GameObject[] troops = GameObject.FindGameObjectsWithTag("Team01");
        Assert.Equal(Program.TroopNames.Select(n => n + "(Clone)"), troops.Select(t => t.name));
        Assert.All(troops, t => Assert.Equal("Team01StartPoints", t.transform.parent.tag));
        // Every button spawned its troop at 50 each, so 400 of the 500 are spent and 100 remain,
        // which makes eight troop names.
        Assert.Equal(100, GameManager.Instance._spawnPoints);
        Assert.Equal("100", GameManager.Instance._spawnPointsText.text);
        // The buttons stay off for a cooldown that ends between 2.4 and 2.6 seconds after the
        // clicks.
        Engine.Run(2.4f);
        Assert.All(buttons, b => Assert.False(b.interactable));
        Engine.Run(0.2f);
        Assert.All(buttons, b => Assert.True(b.interactable));
    }

    [Fact]
    public void SpawnButtonIsOffAndSpendsNothingWhilePointsAreTooFew()
    {
        QuietBattle();
        GameManager.Instance._spawnPoints = 40;
        Button button = Program.SpawnButton("SpawnTroopPistol", 50);
        Engine.Frame();
        Assert.False(button.interactable);
        // The stub's UnityEvent.Invoke ignores interactable, so this click reaches the handler,
        // which must itself refuse a spawn that 40 points cannot pay for.
        button.onClick.Invoke();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Team01"));
        Assert.Equal(40, GameManager.Instance._spawnPoints);
        GameManager.Instance._spawnPoints = 60;
        // 60 now covers the cost of 50, and the next frame turns the button back on.
        Engine.Frame();
        Assert.True(button.interactable);
    }

    [Fact]
    public void JetButtonArmsAndTheNextClickLaunchesItAtTheClickedPoint()
    {
        QuietBattle();
        GameManager game = GameManager.Instance;
        game._pointerRange = new GameObject("PointerRange");
        SpriteRenderer pointer = game._pointerRange.AddComponent<SpriteRenderer>();
        game._pointerRange.SetActive(false);
        game._throwableList = new GameObject[] { Engine.Prefab(new GameObject("JetPlane")), Engine.Prefab(new GameObject("ShooterJet")) };
        game._throwableList[0].tag = game._throwableList[1].tag = "Jet";
        Button jet = Program.SpawnButton("SpawnTroopShooterJet", 100);
        Button troop = Program.SpawnButton("SpawnTroopPistol", 50);
        Engine.Frame();
        jet.onClick.Invoke();
        Assert.True(game._throwableSelected && game._pointerRange.activeSelf);
        Assert.False(pointer.enabled);
        Input.Press(new Vector3(300, 200, 0));
        // The press becomes a button-down in this frame. At the stub camera's 100 pixels a unit,
        // 300 and 200 pixels give the asserted point (3, 2), where ShooterJet is launched.
        Engine.Frame();
        GameObject launched = Assert.Single(GameObject.FindGameObjectsWithTag("Jet"));
        Assert.Equal("ShooterJet(Clone)", launched.name);
        Assert.True(launched.transform.position == new Vector3(3, 2, 0));
        Assert.False(game._pointerRange.activeSelf || game._throwableSelected);

        // Called directly, SpawnTroopJet(100) leaves JetPlane as the selected throwable; a troop
        // button pressed afterwards disarms any throw.
        jet.GetComponent<TroopsSpawn>().SpawnTroopJet(100);
        Assert.Equal(ThrowableObject.JetPlane, game._throwableObject);
        troop.onClick.Invoke();
        Assert.False(game._throwableSelected);
    }

    [Fact]
    public void EnemyWavesSpawnOnTeam02PointsAfterStartWaitThenEveryWave()
    {
        LevelManager level = Program.BuildBattle();
        SpawnWaves waves = level._spawnWaves;
        waves._team02Troops = new GameObject[] { waves._team02Troops[0], Program.Troop("Team02", "Locked") };
        PlayerPrefs.SetInt("UnlockedTroopsCount", 2);
        PlayerPrefs.SetInt("EnemyUnlocked", 1);
        // Durations add up, so the checks fall at 1.9, 4.1, 10.9 and 11.1 seconds: no enemy at
        // 1.9, three by 4.1, still three at 10.9 and a fourth by 11.1.
        Engine.Run(1.9f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Team02"));
        Engine.Run(2.2f);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Team02").Length);
        Engine.Run(6.8f);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Team02").Length);
        Engine.Run(0.2f);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Team02");
        Assert.Equal(4, enemies.Length);
        // With EnemyUnlocked set, only the first enemy troop appears, although an
        // UnlockedTroopsCount of 2 would also reach the Locked one.
        Assert.All(enemies, e => Assert.Equal("Enemy(Clone)", e.name));
        Assert.All(enemies, e => Assert.Equal("Team02StartPoints", e.transform.parent.tag));
    }

    [Fact]
    public void WithoutEnemyUnlockedTheWavesPickFromUnlockedTroopsCount()
    {
        LevelManager level = Program.BuildBattle();
        SpawnWaves waves = level._spawnWaves;
        waves._team02Troops = new GameObject[] { waves._team02Troops[0], Program.Troop("Team02", "Second"), Program.Troop("Team02", "Locked") };
        PlayerPrefs.SetInt("UnlockedTroopsCount", 2);
        // Without EnemyUnlocked, the picks come from the first two troops, matching
        // UnlockedTroopsCount, so over 22 seconds Enemy and Second appear and Locked never does.
        // Distinct and OrderBy make the check ignore how many appear and in what order.
        Engine.Run(22);
        string[] names = GameObject.FindGameObjectsWithTag("Team02").Select(e => e.name).Distinct().OrderBy(n => n).ToArray();
        Assert.Equal(new[] { "Enemy(Clone)", "Second(Clone)" }, names);
    }

    [Fact]
    public void TroopsThatMeetShootEachOtherUntilOneDiesAndTheOtherMarchesOn()
    {
        LevelManager level = QuietBattle();
        TroopAI ally = Spawn(GameManager.Instance._troopListTeam01[0], -3).GetComponent<TroopAI>();
        TroopAI enemy = Spawn(level._spawnWaves._team02Troops[0], 3).GetComponent<TroopAI>();
        // Raised so the ally outlasts the enemy in the exchange.
        ally._health = 100;
        Engine.Run(1.5f);
        Assert.True(ally._enemy == enemy.transform && enemy._enemy == ally.transform);
        Assert.True(ally._animator.GetBool("Shoot"));
        float stoodAt = ally.transform.position.x;
        Engine.Run(1);
        Assert.True(ally._health < 100);
        Assert.Equal(ally._health, ally._healthSlider.value);
        // A shooting troop stands still: its x is unchanged a second later.
        Assert.Equal(stoodAt, ally.transform.position.x);
        Engine.Run(2);
        Assert.Equal("Dead", enemy.tag);
        Assert.Equal(1, level._kills);
        Assert.Equal(0, level._deaths);
        Assert.Null(ally._enemy);
        Engine.Run(2);
        // The dead enemy is destroyed two seconds later, compares equal to null and leaves one
        // DeathVFX; the ally then marches on past where it stood.
        Assert.True(enemy == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("DeathVFX"));
        Assert.True(ally.transform.position.x > stoodAt);
    }

    [Fact]
    public void ALostTeam01TroopCountsAsADeath()
    {
        LevelManager level = QuietBattle();
        TroopAI ally = Spawn(GameManager.Instance._troopListTeam01[0], -3).GetComponent<TroopAI>();
        Engine.Frame();
        ally.Damage(100);
        Assert.Equal("Dead", ally.tag);
        Assert.False(ally._healthSlider.gameObject.activeSelf);
        Assert.Equal(1, level._deaths);
        Assert.Equal(0, level._kills);
    }

    [Fact]
    public void ATeam02TroopHaltsAtATrenchUntilSentOn()
    {
        LevelManager level = QuietBattle();
        Program.Point("Trench", 0, 0).AddComponent<Collider2D>();
        Program.Point("Trench", 0, 10).AddComponent<Collider2D>();
        TroopAI enemy = Spawn(level._spawnWaves._team02Troops[0], 3).GetComponent<TroopAI>();
        // The ally walks ten units up, toward the second trench, and passes it to x above 2, so
        // only the Team02 troop halts.
        TroopAI ally = Spawn(GameManager.Instance._troopListTeam01[0], -1, 10).GetComponent<TroopAI>();
        Engine.Run(3);
        float x = enemy.transform.position.x;
        // Walking left from x 3, the enemy has stopped short of the trench at x 0 and is still
        // there a second later.
        Assert.True(x > 0.2f && x < 0.7f);
        Engine.Run(1);
        Assert.Equal(x, enemy.transform.position.x);
        Assert.True(enemy._animator.GetBool("Trench"));
        Assert.True(ally.transform.position.x > 2);
        enemy.StartCourse();
        Engine.Run(1);
        Assert.True(enemy.transform.position.x < x - 0.9f);
    }

    [Fact]
    public void OrdersHoldATroopThatThenTakesLessDamageAndSendItOn()
    {
        QuietBattle();
        TroopAI held = Spawn(GameManager.Instance._troopListTeam01[0], -3).GetComponent<TroopAI>();
        TroopAI waiting = Spawn(GameManager.Instance._troopListTeam01[0], -3).GetComponent<TroopAI>();
        Engine.Frame();
        held.StopAtTrench();
        waiting.startCourseIns();
        Engine.Run(1);
        // After StopAtTrench the held troop has not moved, and startCourseIns leaves the waiting
        // one within 0.1 units of where it was.
        Assert.Equal(-3, held.transform.position.x);
        Assert.True(waiting.transform.position.x < -2.9f);
        held.Damage(10);
        // A held troop takes reduced damage, so 10 dealt must leave 22.
        Assert.Equal(22, held._health);
        held.StartCourseInstructed();
        waiting.StartCourse();
        Engine.Run(1);
        Assert.True(held.transform.position.x > -2.1f && waiting.transform.position.x > -2);
    }

    [Fact]
    public void MaskShowsWhileMaskOnIsSet()
    {
        QuietBattle();
        TroopAI troop = Spawn(GameManager.Instance._troopListTeam01[0], -3).GetComponent<TroopAI>();
        for (int i = 0; i < 8; i++)
        {
            troop._sprites.Add(Program.Child(troop.gameObject, "Sprite").AddComponent<SpriteRenderer>());
        }
        // The eighth sprite stands for the mask: it stays hidden while _maskOn is false and shows
        // the frame after it is set.
        troop._sprites[7].gameObject.SetActive(false);
        Engine.Frame();
        Assert.False(troop._sprites[7].gameObject.activeSelf);
        GameManager.Instance._maskOn = true;
        Engine.Frame();
        Assert.True(troop._sprites[7].gameObject.activeSelf);
    }

    [Fact]
    public void AShotFliesToADamagePointAndHitsOnlyTheOpposingTeam()
    {
        QuietBattle();
        TroopAI enemy = Spawn(Program.Troop("Team02", "Enemy"), 5).GetComponent<TroopAI>();
        enemy._moveSpeed = 0;
        // A Team01 collider lies in the Team01 shot's path at x 2.5, and the shot must pass it
        // without a hit.
        Program.Point("Team01", 2.5f, 0).AddComponent<Collider2D>();
        Projectile shot = Spawn(Program.Shot("Team01"), 0).GetComponent<Projectile>();
        shot._enemy = enemy.gameObject;
        Engine.Frame();
        // _target is private, so reflection reads it; it must equal the position of one of the
        // enemy's damage points.
        Vector2 target = (Vector2)typeof(Projectile).GetField("_target", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(shot);
        Assert.Contains(enemy._damagePoint, p => p.position == (Vector3)target);
        // Health reads 30 at 0.35 seconds and 20 by 0.55 seconds, when the shot is gone: a single
        // hit of 10 on the target.
        Engine.Run(0.35f);
        Assert.Equal(30, enemy._health);
        Engine.Run(0.2f);
        Assert.Equal(20, enemy._health);
        Assert.True(shot == null);
    }

    [Fact]
    public void AShotThatTouchesAnotherOpposingColliderFirstStillDamagesItsTarget()
    {
        QuietBattle();
        TroopAI ally = Spawn(Program.Troop("Team01", "Ally"), -5).GetComponent<TroopAI>();
        ally._moveSpeed = 0;
        GameObject building = Program.Point("Team02", 5, 0);
        building.AddComponent<Collider2D>();
        DefenceBuildings defence = building.AddComponent<DefenceBuildings>();
        defence._health = 30;
        // All three damage points are the building itself, so whichever one a shot aims at lies at
        // x 5.
        defence._damagePoint = new Transform[] { building.transform, building.transform, building.transform };
        // The Team01 vehicle at -2.5 lies in the Team02 shot's way, and the Team02 troop at 2.5 in
        // the Team01 shot's way, each halfway to the target.
        GameObject vehicle = Program.Point("Team01", -2.5f, 0);
        vehicle.AddComponent<Collider2D>();
        vehicle.AddComponent<VehicleController>().enabled = false;
        GameObject troop = Program.Point("Team02", 2.5f, 0);
        troop.AddComponent<Collider2D>();
        troop.AddComponent<TroopAI>().enabled = false;
        Projectile toAlly = Spawn(Program.Shot("Team02"), 0).GetComponent<Projectile>();
        Projectile toBuilding = Spawn(Program.Shot("Team01"), 0).GetComponent<Projectile>();
        toAlly._enemy = ally.gameObject;
        toBuilding._enemy = building;
        Engine.Run(0.3f);
        Assert.Equal(20, ally._health);
        // Within 0.3 seconds both shots are gone, and the intended targets took the hits rather
        // than the colliders in the way; the building went from 30 to 20.
        Assert.Equal(20, defence._health);
        Assert.True(toAlly == null && toBuilding == null);
    }

    [Fact]
    public void ATroopDropsAVehicleTargetWithNoHealthLeft()
    {
        QuietBattle();
        TroopAI enemy = Spawn(Program.Troop("Team02", "Enemy"), 5).GetComponent<TroopAI>();
        VehicleController vehicle = Program.Point("Team01", -8, 0).AddComponent<VehicleController>();
        vehicle.enabled = false;
        Engine.Frame();
        // The target is set by hand after the first frame, and the next frame must drop this
        // disabled vehicle with no health.
        enemy._enemy = vehicle.transform;
        Engine.Frame();
        Assert.Null(enemy._enemy);
    }

    [Fact]
    public void AShotIsRemovedWhenItsTargetDiesOrIsGone()
    {
        QuietBattle();
        TroopAI dying = Spawn(Program.Troop("Team02", "Enemy"), 9).GetComponent<TroopAI>();
        GameObject gone = Spawn(Program.Troop("Team02", "Enemy"), 9);
        Projectile first = Spawn(Program.Shot("Team01"), 0).GetComponent<Projectile>();
        Projectile second = Spawn(Program.Shot("Team01"), 0).GetComponent<Projectile>();
        first._enemy = dying.gameObject;
        second._enemy = gone;
        Engine.Frame();
        dying._health = -1;
        Object.Destroy(gone);
        // Destroy only queues the object, so gone vanishes only as this frame ends; the extra
        // frame lets the shots see that target gone and the dying troop dead before the check.
        Engine.Frame();
        Engine.Frame();
        Assert.True(first == null && second == null);
    }
}
