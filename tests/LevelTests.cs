/*
 * Exercises battle-scene behaviour by building objects by hand and stepping the simulated clock
 * with Engine.Run and Engine.Frame. Builders such as Vehicle and Tutorial set every field a
 * component reads before its object goes active, and they create shared singletons that assertions
 * read back, such as Lose.instance and LevelManager.Instance. Each test advances time in slices
 * and checks health, position, tags, PlayerPrefs and scene state between them. Vehicles, troops
 * against a defence building, the tutorial flow and waypoint movement are covered.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : EngineTest
{
    /// <summary>
    /// Objects made here start inactive, so a panel that a component later shows can be detected
    /// through activeSelf.
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static VehicleController Vehicle(Vehicles kind)
    {
        // The Lose component comes first so Lose.instance exists when the car dies; its _losePanel
        // starts hidden.
        Lose lose = new GameObject("Lose").AddComponent<Lose>();
        lose._losePanel = Hidden("LosePanel");
        // The car stays inactive until every field below is set, so its components only start up
        // once wiring is complete.
        GameObject car = Hidden("Vehicle");
        car.tag = "Team01";
        car.AddComponent<Animator>();
        car.AddComponent<Collider2D>();
        VehicleController vehicle = car.AddComponent<VehicleController>();
        vehicle._vehicleSpecfication = car.AddComponent<VehicleSpecfication>();
        vehicle._vehicleSpecfication._vehicle = kind;
        vehicle._moveSpeed = 2;
        vehicle._startpoint = Program.Child(car, "StartPoint");
        // The end point sits 4 units along x, where the drive test expects the car to stand
        // exactly after 3.1 seconds at _moveSpeed 2.
        vehicle._endPoint = Program.Child(car, "EndPoint", 4);
        Program.Set(vehicle, "waypoints", new Transform[] { vehicle._startpoint.transform, null });
        vehicle._healthSlider = Program.Child(car, "HealthSlider").AddComponent<Slider>();
        vehicle._vehicleImage = car.AddComponent<SpriteRenderer>();
        vehicle._destroyedSprits = new Sprite();
        vehicle.projectile = Program.Shot("Team01");
        vehicle._bulletPosition = Program.Child(car, "BulletPosition", 0.5f).transform;
        vehicle._muzzle = car.AddComponent<ParticleSystem>();
        vehicle._shootSound = car.AddComponent<AudioSource>();
        vehicle._damagePoint = new Transform[] { car.transform, car.transform, car.transform };
        GameObject detection = Program.Child(car, "Detection");
        // A radius of 3 reaches the enemy that the second test parks at x 6 once the car nears its
        // end point at x 4.
        detection.AddComponent<Collider2D>().radius = 3;
        Program.Set(detection.AddComponent<VehicleDetection>(), "_vehicleController", vehicle);
        car.SetActive(true);
        return vehicle;
    }

    [Fact]
    public void VehicleTakesItsLevelsStatsDrivesToTheEndAndIsLostWithNoHealth()
    {
        PlayerPrefs.SetInt("BlackCarVehicle", 3);
        VehicleController vehicle = Vehicle(Vehicles.BlackCar);
        Engine.Run(1.1f);
        // Level 3 saved under BlackCarVehicle yields 250 health, copied to the slider maximum, and
        // 15 bullet damage after 1.1 seconds.
        Assert.Equal(250, vehicle._health);
        Assert.Equal(250, vehicle._healthSlider.maxValue);
        Assert.Equal(15, vehicle._bulletDamage);
        Engine.Run(2);
        Assert.True(vehicle.transform.position == new Vector3(4, 0, 0));
        Assert.True(vehicle.GetComponent<Animator>().GetBool("Reached"));
        Assert.False(Lose.instance._losePanel.activeSelf);
        vehicle.Damage(300);
        // 300 damage on 250 health leaves -50, and the slider shows that value unclamped.
        Assert.Equal(-50, vehicle._healthSlider.value);
        // The death effects (destroyed sprite, hidden slider, lose panel) are checked only after
        // the following frame.
        Engine.Frame();
        Assert.Same(vehicle._destroyedSprits, vehicle._vehicleImage.sprite);
        Assert.False(vehicle._healthSlider.gameObject.activeSelf);
        Assert.True(Lose.instance._losePanel.activeSelf);
        Lose.instance._losePanel.SetActive(false);
        // Hiding the panel and running another frame checks that the loss is not raised again on
        // every frame.
        Engine.Frame();
        Assert.False(Lose.instance._losePanel.activeSelf);
    }

    [Fact]
    public void VehicleWithoutASavedLevelSavesZeroAndFightsATroopInsideItsTrigger()
    {
        Program.BuildBattle()._tutorial = true;
        VehicleController vehicle = Vehicle(Vehicles.YellowCar);
        // The enemy is parked at x 6 with zero speed, so only the vehicle closes the distance.
        TroopAI enemy = Object.Instantiate(Program.Troop("Team02", "Enemy"), new Vector3(6, 0, 0), Quaternion.identity).GetComponent<TroopAI>();
        enemy._moveSpeed = 0;
        Engine.Run(1.1f);
        // With no YellowCarVehicle entry saved, one is written during start-up and the car gets
        // 120 health.
        Assert.True(PlayerPrefs.HasKey("YellowCarVehicle"));
        Assert.Equal(120, vehicle._healthSlider.maxValue);
        Engine.Run(1);
        Assert.True(vehicle._enemy == enemy.transform);
        Engine.Run(3);
        Assert.True(enemy._health < 30);
        // 30 starting health minus two 8-point hits within the 3 seconds gives 14.
        Assert.Equal(30 - 2 * 8, enemy._health);
        Assert.True(vehicle._health < 120);
        Assert.Equal(vehicle._health, vehicle._healthSlider.value);
        // Moving the enemy 50 units away, far outside the radius-3 trigger, clears _enemy within
        // one frame.
        enemy.transform.position = new Vector3(50, 0, 0);
        Engine.Frame();
        Assert.True(vehicle._enemy == null);
    }

    [Fact]
    public void TroopsShootADefenceBuildingDownAndThenMarchOn()
    {
        Program.BuildBattle()._tutorial = true;
        // The building at x 1 is on Team02, so the Team01 troop spawned at x -3 comes into range
        // and attacks it.
        GameObject building = Program.Point("Team02", 1, 0);
        building.AddComponent<Collider2D>();
        DefenceBuildings defence = building.AddComponent<DefenceBuildings>();
        defence._health = 45;
        defence._damagePoint = new Transform[] { building.transform, building.transform, building.transform };
        TroopAI troop = Object.Instantiate(GameManager.Instance._troopListTeam01[0], new Vector3(-3, 0, 0), Quaternion.identity).GetComponent<TroopAI>();
        Engine.Run(3);
        Assert.True(defence._health < 45);
        // The x recorded while the troop fights is compared after the building falls, to show the
        // troop moved on.
        float stoodAt = troop.transform.position.x;
        Engine.Run(6);
        Assert.True(defence._health <= 0);
        Assert.Equal("Dead", building.tag);
        Assert.Null(troop._enemy);
        Assert.True(troop.transform.position.x > stoodAt);
    }

    static TutorialManager Tutorial(bool tutorial)
    {
        LevelManager level = Program.BuildBattle();
        level._tutorial = tutorial;
        level._multiplayerBackground = Hidden("MultiplayerBackground");
        Camera.main.gameObject.AddComponent<CameraController>()._battleStartPoint = Program.Point("BattleStart", 5, 2).transform;
        Fader fader = new GameObject("Fader").AddComponent<Fader>();
        fader._animator = fader.gameObject.AddComponent<Animator>();
        TutorialManager manager = new GameObject("Tutorial").AddComponent<TutorialManager>();
        // Reflection gives every public GameObject field declared on TutorialManager a hidden
        // object named after the field, so each panel the manager toggles exists and starts
        // inactive.
        foreach (FieldInfo field in typeof(TutorialManager).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(manager, Hidden(field.Name));
            }
        }
        // One frame lets the manager's start-up run before the test inspects it.
        Engine.Frame();
        return manager;
    }

    static void Click()
    {
        // A press at the screen origin followed by one frame lets Update see the click.
        Input.Press(Vector3.zero);
        Engine.Frame();
    }

    [Fact]
    public void TutorialStartsBotWavesStepsOnEachClickAndFadesToTheMenu()
    {
        TutorialManager tutorial = Tutorial(true);
        Assert.True(LevelManager.Instance._multiplayerBackground.activeSelf && tutorial._tutorialCanvas.activeSelf);
        // After 6.1 seconds the tutorial has placed five Team02 objects in the scene.
        Engine.Run(6.1f);
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Team02").Length);
        for (int i = 0; i < 5; i++)
        {
            Click();
        }
        // Five clicks reach the forward panel while the camera still sits at the origin.
        Assert.True(tutorial._tutorialForward.activeSelf);
        Assert.True(Camera.main.transform.position == Vector3.zero);
        // The sixth click shows the slide panel, sets _cameraReady and moves the camera to the
        // battle start point at (5, 2, 0).
        Click();
        Assert.True(tutorial._tutorialSlide.activeSelf && tutorial._cameraReady);
        Assert.True(Camera.main.transform.position == new Vector3(5, 2, 0));
        Click();
        Click();
        Click();
        Assert.False(tutorial._tutorialReady.activeSelf);
        // Once the ready panel is hidden, 1.1 seconds of fading end with the Menu scene loaded.
        Engine.Run(1.1f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // Unity's overloaded == treats a destroyed object as null, which Assert.Null would not
        // detect.
        Assert.True(tutorial == null);
    }

    [Fact]
    public void OutsideTheTutorialTheCanvasIsHiddenAndClicksDoNothing()
    {
        TutorialManager tutorial = Tutorial(false);
        // With _tutorial false the canvas stays hidden, and a click neither shows the dogtag panel
        // nor sets _step02.
        Assert.False(tutorial._tutorialCanvas.activeSelf);
        Click();
        Assert.False(tutorial._tutorialDogtag.activeSelf || tutorial._step02);
    }

    [Fact]
    public void SimpleMoveVisitsItsWaypointsInOrderAndStopsAtTheLast()
    {
        SimpleMove mover = new GameObject("Mover").AddComponent<SimpleMove>();
        mover._moveSpeed = 1;
        // The waypoints form three unit-length legs: to (1,0), then (1,1), then (0,1).
        Program.Set(mover, "waypoints", new Transform[] { Program.Point("A", 1, 0).transform, Program.Point("B", 1, 1).transform, Program.Point("C", 0, 1).transform });
        Engine.Run(1.05f);
        // At speed 1 the first leg takes 1 second, so by 1.05 s the index is 1 while y is still
        // near 0.
        Assert.Equal(1, mover.waypointIndex);
        Assert.True(mover.transform.position.y < 0.1f);
        Engine.Run(5);
        // After the last waypoint the index reaches 3, one past the end, and the mover rests
        // exactly on C.
        Assert.Equal(3, mover.waypointIndex);
        Assert.True(mover.transform.position == new Vector3(0, 1, 0));
    }
}
