using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: builds the battle scene in code as the scene file would hold it, runs about a minute
/// of game time pressing the spawn button whenever it is clickable, and prints the result.
/// </summary>
public static class Program
{
    public static readonly string[] TroopNames = { "Pistol", "ShotGun", "SMG", "Crossbow", "Bazooka", "Sniper", "Taser", "Flame" };

    public static void Main()
    {
        Engine.Reset();
        LevelManager level = BuildBattle();
        Button button = SpawnButton("SpawnTroopPistol", 100);
        Engine.Frame();
        for (int frame = 0; frame < 3000; frame++)
        {
            if (button.interactable)
            {
                button.onClick.Invoke();
            }
            Engine.Frame();
        }
        Console.WriteLine("Spawn points: " + GameManager.Instance._spawnPoints);
        Console.WriteLine("Kills: " + level._kills);
        Console.WriteLine("Deaths: " + level._deaths);
    }

    /// <summary>Sets a field, private serialized ones too, as the scene file does.</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
    {
        GameObject child = new GameObject(name);
        child.transform.position = parent.transform.position + new Vector3(x, y, 0);
        child.transform.SetParent(parent.transform);
        return child;
    }

    public static GameObject Point(string tag, float x, float y)
    {
        GameObject point = new GameObject(tag);
        point.tag = tag;
        point.transform.position = new Vector3(x, y, 0);
        return point;
    }

    public static GameObject Shot(string team)
    {
        GameObject shot = Engine.Prefab(new GameObject(team + "Projectile"));
        shot.tag = team + "Projectile";
        Projectile projectile = shot.AddComponent<Projectile>();
        projectile._speed = 10;
        projectile._damage = 10;
        shot.AddComponent<Collider2D>().radius = 0.1f;
        return shot;
    }

    /// <summary>A troop prefab of "Team01" or "Team02" with its children.</summary>
    public static GameObject Troop(string team, string name)
    {
        GameObject troop = Engine.Prefab(new GameObject(name));
        troop.tag = team;
        TroopAI ai = troop.AddComponent<TroopAI>();
        troop.AddComponent<Collider2D>().radius = 0.5f;
        ai._troopsSpecification = troop.AddComponent<TroopsSpecification>();
        ai._troopsSpecification.ShootingSpeed = 0.6f;
        ai._health = 30;
        ai._moveSpeed = 1;
        ai._sprites = new List<SpriteRenderer>();
        ai.projectile = Shot(team);
        ai._deathVFX = Engine.Prefab(new GameObject("DeathVFX"));
        ai._deathVFX.tag = "DeathVFX";
        Set(ai, "waypoints", new Transform[2]);
        Set(ai, "_waypoint01", Child(troop, "Waypoint").transform);
        ai._canvas = Child(troop, "Canvas", 0, 1).AddComponent<Canvas>();
        ai._healthSlider = Child(ai._canvas.gameObject, "HealthSlider").AddComponent<Slider>();
        ai._healthSlider.maxValue = ai._health;
        GameObject body = Child(troop, "Body");
        ai._animator = body.AddComponent<Animator>();
        ai._animator.AddClip("Shoot", 0.6f, (0.3f, "Shoot"), (0.5f, "StopShoot"));
        body.AddComponent<ShootAnim>()._troopAI = ai;
        ai._muzzle = Child(troop, "Muzzle", 0.4f).AddComponent<ParticleSystem>();
        ai._shootSound = Child(troop, "Sound").AddComponent<AudioSource>();
        ai._bulletPosition = Child(troop, "BulletPosition", 0.4f).transform;
        ai._damagePoint = new Transform[] { Child(troop, "DamagePoint01", 0, 0.3f).transform, Child(troop, "DamagePoint02").transform, Child(troop, "DamagePoint03", 0, -0.3f).transform };
        GameObject detection = Child(troop, "Detection");
        detection.AddComponent<Collider2D>().radius = 3;
        Set(detection.AddComponent<TroopDetection>(), "_troopAI", ai);
        return troop;
    }

    /// <summary>The battle scene: camera, team points, GameManager and LevelManager with its SpawnWaves.</summary>
    public static LevelManager BuildBattle()
    {
        new GameObject("Main Camera").AddComponent<Camera>().tag = "MainCamera";
        GameObject[] starts = { Point("Team01StartPoints", -10, 0), Point("Team01StartPoints", -10, 1) };
        Point("Team01EndPoints", 10, 0);
        Point("Team01EndPoints", 10, 1);
        Point("Team02StartPoints", 10, 0);
        Point("Team02StartPoints", 10, 1);
        Point("Team02EndPoints", -10, 0);
        Point("Team02EndPoints", -10, 1);
        GameObject managers = new GameObject("Managers");
        managers.SetActive(false);
        GameManager game = managers.AddComponent<GameManager>();
        game._spawnPoints = 500;
        game._spawnPointsText = Child(managers, "SpawnPointsText").AddComponent<Text>();
        game._spawnPointsTeam01 = starts;
        game._troopListTeam01 = new GameObject[TroopNames.Length];
        for (int i = 0; i < TroopNames.Length; i++)
        {
            game._troopListTeam01[i] = Troop("Team01", TroopNames[i]);
        }
        game._clickSound = managers.AddComponent<AudioSource>();
        LevelManager level = managers.AddComponent<LevelManager>();
        level._coinReward = 100;
        level._spawnWaves = managers.AddComponent<SpawnWaves>();
        level._spawnWaves._team02Troops = new GameObject[] { Troop("Team02", "Enemy") };
        level._spawnWaves.hazardCount = 3;
        level._spawnWaves.spawnWait = 1;
        level._spawnWaves.startWait = 2;
        level._spawnWaves.waveWait = 6;
        managers.SetActive(true);
        return level;
    }

    /// <summary>A TroopsSpawn button whose click calls the named spawn method with its cost.</summary>
    public static Button SpawnButton(string method, int cost)
    {
        GameObject go = new GameObject(method);
        Button button = go.AddComponent<Button>();
        TroopsSpawn spawn = go.AddComponent<TroopsSpawn>();
        Set(spawn, "_spawnPointsTroop", (float)cost);
        button.onClick.AddListener(() => typeof(TroopsSpawn).GetMethod(method).Invoke(spawn, new object[] { cost }));
        return button;
    }
}
