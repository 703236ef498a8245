/*
 * Builds level 1 as game objects and components, filling their fields the way a loaded scene
 * would, so that Program can run it frame by frame. The constructor makes every object through
 * Make, which names and places it. Body gives an object a 1×2×1 box, and Form hangs a tagged form
 * with a body under the player. Set writes a field by name through reflection. The player must
 * exist before any Form call. The chosen first form and the robot become the player's two
 * controllers, and the robot starts inactive.
 */
using System.Collections.Generic;
using System.Reflection;
using FENRARA;
using QuestSystem;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Level 1 built from the project's classes as its scene would hold them, which is Unity's part
/// when it loads the scene. The player's first form is the bike, the deer or the aircraft.
/// </summary>
public class Level
{
    /// <summary>
    /// These are set once in the constructor. Program drives the player and the cinematic through
    /// them, and reads the enemy, the tower and the three texts for its status line.
    /// </summary>
    public readonly Character player;
    public readonly Patrol enemy;
    public readonly Tower tower;
    public readonly Cinematic cinematic;
    public readonly Text objectivesText;
    public readonly Text tutorialText;
    public readonly Text instructionText;

    /// <summary>
    /// Order matters here: the player comes before its forms, each form gets all its components
    /// before it is switched off, and the quest object is off before its Quest is added.
    /// </summary>
    public Level(string firstForm)
    {
        // With center y -0.5 and height 1, the box spans y -1 to 0. Its top is therefore the plane
        // y = 0 on which Make places every object, 400 units across in x and z.
        Collider ground = Make("Ground").AddComponent<Collider>();
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(400, 1, 400);

        Make("GameManager").AddComponent<GameManager>();
        objectivesText = Make("ObjectivesText").AddComponent<Text>();
        tutorialText = Make("TutorialText").AddComponent<Text>();
        instructionText = Make("InstructionText").AddComponent<Text>();
        LevelManager level = Make("LevelManager").AddComponent<LevelManager>();
        level.Objectives = 4;
        level.instruction = "Destroy the enemy robot and the tower";
        level.Game_Elements.objectivesText = objectivesText;
        level.Game_Elements.instructionText = instructionText;
        level.Game_Elements.fireButton = Make("FireButton").AddComponent<Button>();
        level.Game_Elements.fireButton.gameObject.SetActive(false);

        SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
        sound.fireSound = sound.gameObject.AddComponent<AudioSource>();
        sound.targetNutralized = sound.gameObject.AddComponent<AudioSource>();
        sound.Blast = sound.gameObject.AddComponent<AudioSource>();
        sound.transformingSound = sound.gameObject.AddComponent<AudioSource>();
        Make("EffectsManager").AddComponent<EffectsManager>();

        CameraManager rig = Make("CameraRig").AddComponent<CameraManager>();
        // The camera must be the rig's first child, because CameraManager.ChangeState moves
        // GetChild(0) to the chosen state's camPosition.
        Camera camera = Make("Main Camera", rig.transform).AddComponent<Camera>();
        camera.tag = "MainCamera";
        // This equals the "Normal" entry below, so the camera starts where ChangeState("Normal")
        // would put it. activeStateID stays unset until some ChangeState call.
        camera.transform.localPosition = new Vector3(0, 3, -6);
        // ChangeState compares ids with ==, so callers must pass "Normal" and "Aiming" exactly as
        // written here.
        rig.camStates.Add(new CamStates { stateId = "Normal", camPosition = new Vector3(0, 3, -6) });
        rig.camStates.Add(new CamStates { stateId = "Aiming", camPosition = new Vector3(1, 2, -3) });

        // The player must be assigned before the first Form call, since every form is parented
        // under player.transform.
        player = Make("Player").AddComponent<Character>();
        player.Cam = rig;
        player.healthSlider = Make("HealthSlider").AddComponent<Slider>();
        player.enemyHealthSlider = Make("EnemyHealthSlider").AddComponent<Slider>();
        player.map = Make("MiniMap").AddComponent<bl_MiniMap>();
        player.UITypes = new[] { Make("FormUI"), Make("RobotUI") };
        player.DemoTransformation = Make("Transformation", player.transform);
        player.bikeAimator = player.DemoTransformation.AddComponent<Animator>();

        GameObject robot = Form("Robot");
        robot.AddComponent<Animator>();
        // StatesManager goes on before InputHadler. Unity runs Awake as soon as a component is
        // added to an active object, and InputHadler's Awake fetches the StatesManager beside it.
        // StatesManager's own Awake in turn needs the Rigidbody that Form added.
        robot.AddComponent<StatesManager>();
        robot.AddComponent<InputHadler>();
        TPSController tps = robot.AddComponent<TPSController>();
        tps.charStates.Add(new CharStates { stateId = "Normal", moveSpeed = 4, turnSpeed = 10 });
        tps.charStates.Add(new CharStates { stateId = "Aiming", moveSpeed = 2, turnSpeed = 10 });
        Weapons gun = Make("Gun", robot.transform).AddComponent<Weapons>();
        gun.transform.localPosition = Vector3.up;
        gun.power = 50;
        gun.fireRate = 0.3f;
        gun.shootEffect = Make("MuzzleFlash", gun.transform).AddComponent<ParticleSystem>();

        // The test is case-sensitive. "deer" gives Deer and "aircraft" gives AirCraft, while
        // anything else, "Deer" or an empty string included, gives Bike; the branches below repeat
        // the same test.
        GameObject first = Form(firstForm == "deer" ? "Deer" : firstForm == "aircraft" ? "AirCraft" : "Bike");
        if (firstForm == "deer")
        {
            // The deer's ground ray starts above its body, which the scene keeps out of rays.
            first.GetComponent<Collider>().enabled = false;
            first.AddComponent<Animator>();
            DeerControllers deer = first.AddComponent<DeerControllers>();
            deer.moveSpeed = 5;
            deer.rotateSpeed = 5;
            deer.camHolder = camera.transform;
            deer.attackAudio = first.AddComponent<AudioSource>();
        }
        else if (firstForm == "aircraft")
        {
            first.GetComponent<Rigidbody>().drag = 1;
            first.AddComponent<AudioSource>();
            AirCraft craft = first.AddComponent<AirCraft>();
            craft.pitch = 1;
            craft.yaw = 20;
            craft.roll = 1;
            craft.speed = 0.2f;
        }
        else
        {
            first.GetComponent<Rigidbody>().drag = 1;
            MyBike bike = first.AddComponent<MyBike>();
            bike.speed = 10;
            bike.steerAmount = 5;
            bike.frontWheel = Make("FrontWheel", first.transform, 0, 0.8f).AddComponent<WheelCollider>();
            bike.rearWHeel = Make("RearWheel", first.transform, 0, -0.8f).AddComponent<WheelCollider>();
            bike.frontWheelTrans = Make("FrontWheelModel", first.transform).transform;
            bike.rearWHeelTrans = Make("RearWheelModel", first.transform).transform;
        }
        // controllers holds the chosen form at index 0 and the robot at index 1. UITypes is built
        // in the same order, with the robot UI at index 1.
        player.controllers = new[] { first, robot };
        // The robot is switched off only after all its components are added, so their Awake calls
        // have already run while it was active.
        robot.SetActive(false);
        player.UITypes[1].SetActive(false);
        player.DemoTransformation.SetActive(false);
        rig.target = first.transform;

        // The enemy stands at (0, 0, 60). Body's box spans y 0 to 2 there, so it rests on the
        // ground's top face.
        GameObject enemyBody = Body(Make("Enemy", null, 0, 60));
        enemyBody.tag = "Enemy";
        enemyBody.AddComponent<Rigidbody>();
        enemyBody.AddComponent<Animator>().AddBoolState("Shoot", "Shoot");
        enemyBody.AddComponent<NavMeshAgent>();
        enemyBody.AddComponent<Health>();
        enemyBody.AddComponent<GunScript>();
        enemyBody.AddComponent<bl_MiniMapItem>();
        enemy = enemyBody.AddComponent<Patrol>();
        enemy.enemytype = Patrol.EnemyType.Range;
        // With no parent, Make's x and z are world coordinates, so the points are (-10, 0, 60),
        // (10, 0, 60) and (0, 0, 70), around the enemy's start.
        enemy.points = new[] { Make("Point1", null, -10, 60).transform, Make("Point2", null, 10, 60).transform, Make("Point3", null, 0, 70).transform };
        enemy.StartChaseDistance = 20;
        enemy.LoseDistance = 30;
        enemy.AttackRange = 10;
        enemy.isObjective = true;
        enemy.bips = Make("Bips", enemyBody.transform);
        enemy.deathEffectt = Make("EnemyExplosion", enemyBody.transform).AddComponent<ParticleSystem>();

        GameObject towerBody = Body(Make("Tower", null, 8, 50));
        towerBody.AddComponent<Health>();
        tower = towerBody.AddComponent<Tower>();
        tower.toweModel = Make("TowerModel", towerBody.transform);
        tower.deathEffectt = Make("TowerExplosion", towerBody.transform).AddComponent<ParticleSystem>();
        tower.deathSound = new AudioClip();

        TutorialManager tutorials = Make("Tutorials").AddComponent<TutorialManager>();
        tutorials.expText = tutorialText;
        tutorials.indicator = Make("Indicator", tutorials.transform).transform;
        KeyTutorial key = tutorials.gameObject.AddComponent<KeyTutorial>();
        key.keys.Add("T");
        key.explanation = "Press T to transform";
        MovementTutorial move = tutorials.gameObject.AddComponent<MovementTutorial>();
        move.order = 1;
        move.Axis_X = "Horizontal";
        move.Axis_Y = "Vertical";
        move.movementTime = 1;
        move.explanation = "Walk with the arrows";
        DestroyEnemyShip destroy = tutorials.gameObject.AddComponent<DestroyEnemyShip>();
        destroy.order = 2;
        destroy.EnemyToDestroy = 1;
        destroy.explanation = "Aim with Fire2 and shoot the robot with Fire1";

        QuestManager quests = Make("Quests").AddComponent<QuestManager>();
        // Quest1 is switched off before Quest is added. Unity defers Awake and OnEnable on an
        // inactive object, so the Quest does not wake before its objectives list is filled in.
        GameObject questObject = Make("Quest1", quests.transform);
        questObject.SetActive(false);
        Quest quest = questObject.AddComponent<Quest>();
        quest.startQuest = true;
        QuestObjective goTo = Make("GoTo", questObject.transform).AddComponent<LocationObjectives>();
        // Set reaches the field by name whether or not it is public. A misspelt name is skipped
        // without any error.
        Set(goTo, "targetLocation", Make("QuestTarget", null, 0, 25).transform);
        QuestObjective change = Make("Change", questObject.transform).AddComponent<TransformObjective>();
        Set(change, "description", "Transform into the robot");
        quest.objectives = new List<QuestObjective> { goTo, change };
        // GoTo and Change are switched off themselves, so they stay off even once Quest1 is
        // switched on.
        goTo.gameObject.SetActive(false);
        change.gameObject.SetActive(false);
        quests.quest = new[] { quest };

        cinematic = Make("Cinematic").AddComponent<Cinematic>();
        cinematic.camCivilianPoints = new[] { Make("IntroPoint", null, 0, -20).transform };
        cinematic.points = Make("CinematicCamera").transform;
        cinematic.cinamaticCameraAnimator = cinematic.points.gameObject.AddComponent<Animator>();
        cinematic.cameraFader = Make("Fader").AddComponent<Animator>();
    }

    /// <summary>
    /// A player form under the Character, tagged Player, with a body.
    /// </summary>
    GameObject Form(string name)
    {
        // If player is still null this line throws a NullReferenceException, so Form works only
        // after player has been assigned.
        GameObject form = Body(Make(name, player.transform));
        form.tag = "Player";
        form.AddComponent<Rigidbody>();
        return form;
    }

    static GameObject Body(GameObject body)
    {
        Collider box = body.AddComponent<Collider>();
        box.center = Vector3.up;
        box.size = new Vector3(1, 2, 1);
        return body;
    }

    /// <summary>
    /// parent is set before localPosition, so x and z are relative to the parent, or world
    /// coordinates when parent is null. y is always 0.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, 0, z);
        return made;
    }

    /// <summary>
    /// Sets a serialized field as the scene's data would.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // The loop walks from the runtime type up through its bases, because GetField with
        // NonPublic does not return private fields declared in a base class. The most derived
        // match is set, and if no type declares the field nothing happens.
        for (System.Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
    }
}
