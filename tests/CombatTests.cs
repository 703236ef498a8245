/*
 * Drives the bike level through Scene's fixed 0.02 s frames to check the player's change between
 * its two forms, the robot's walking and aiming, shooting at enemies, the enemy's patrol,
 * objective counting on kills, and death and revival. Each test builds a fresh Level, feeds keys,
 * buttons and axes through Input or moves objects directly, advances time with Run, and then
 * asserts on components, singletons and static events. Tests that subscribe to a static event of
 * Character or Patrol remove the same delegate in finally, because the event outlives the test and
 * would otherwise fire into later ones.
 */
using UnityEngine;
using Xunit;

public class CombatTests : Scene
{
    [Fact]
    public void TransformSwapsTheFormsThroughTheClipAndIsRefusedTooSoonOrWhenDead()
    {
        // Run(3) comes first because the level refuses T during its opening 3 s. The clip then
        // takes over: at 0.5 s after T only the demo object is active and no event has fired, and
        // by 1.1 s the robot is active at the bike's spot and is what the map and camera follow.
        Level level = new Level("bike");
        Character player = level.player;
        GameObject bike = player.controllers[0];
        GameObject robot = player.controllers[1];
        string transformed = null;
        // The lambda is kept in a variable so that finally can unsubscribe the very same delegate
        // instance.
        Character.Transformed onTransformed = id => transformed = id;
        Character.OnTransformed += onTransformed;
        try
        {
            Run(3);
            // A distinct position, (5, 0, 5), lets the test check that the robot appears where the
            // bike was rather than at its own old place.
            bike.transform.position = new Vector3(5, 0, 5);
            Input.PressKey(KeyCode.T);
            Run(0.5f);
            Assert.True(player.DemoTransformation.activeSelf);
            Assert.False(bike.activeSelf || robot.activeSelf);
            Assert.Null(transformed);

            Run(0.6f);
            Assert.True(robot.activeSelf);
            Assert.Equal(new Vector3(5, 0, 5), robot.transform.position);
            Assert.Equal("T", transformed);
            Assert.Same(robot, player.map.m_Target);
            Assert.Same(robot.transform, player.Cam.target);

            // A second T only 1.2 s after the first change leaves the robot active, so the press
            // was refused.
            Input.PressKey(KeyCode.T);
            Run(0.1f);
            Assert.True(robot.activeSelf);

            // Death is set directly and 3 s are waited out, so the later refusal can't come from
            // the time limit alone.
            player.myHealth.isDead = true;
            Run(3);
            Input.PressKey(KeyCode.T);
            Run(0.1f);
            Assert.True(robot.activeSelf);
        }
        finally
        {
            Character.OnTransformed -= onTransformed;
        }
    }

    [Fact]
    public void RobotWalksRelativeToTheCameraStandsOnTheGroundAndAimsOnFire2()
    {
        Level level = new Level("bike");
        Transform();
        GameObject robot = level.player.controllers[1];
        TPSController tps = robot.GetComponent<TPSController>();
        // The camera is yawed 90°, so forward input should move the robot along +x. After 1 s of
        // forward input, x must be at least 1 and no more than moveSpeed, the distance covered in
        // one second at full speed.
        CameraManager.singelton.transform.rotation = Quaternion.Euler(0, 90, 0);
        Input.SetAxis("Vertical", 1);
        Run(1);
        Input.SetAxis("Vertical", 0);
        Assert.InRange(robot.transform.position.x, 1, tps.moveSpeed);
        Assert.True(Vector3.Angle(robot.transform.forward, Vector3.right) < 5);
        Assert.True(level.player.canAttack);

        Input.PressButton("Fire2");
        Run(0.1f);
        Assert.True(level.player.aiming);
        Assert.True(FENRARA.InputHadler.Instance.states.states.isAiming);
        Assert.True(LevelManager.Instance.Game_Elements.fireButton.gameObject.activeSelf);
        Assert.Equal("Aiming", tps.activeStateID);
        Assert.Equal("Aiming", CameraManager.singelton.activeStateID);
        // While aiming, a request to switch to "Flying" is ignored and the state stays "Aiming".
        tps.ChangeState("Flying");
        Assert.Equal("Aiming", tps.activeStateID);

        // Fire2 toggles aiming off. Lifting the robot 3 units off the ground in the same frame
        // shows that canAttack follows contact with the ground.
        Input.PressButton("Fire2");
        robot.transform.position += Vector3.up * 3;
        Run(0.1f);
        Assert.False(level.player.aiming);
        Assert.Equal("Normal", tps.activeStateID);
        Assert.False(level.player.canAttack);
    }

    [Fact]
    public void Fire1WhileAimingHitsTheNearestLivingEnemyAndShowsItsHealth()
    {
        Level level = new Level("bike");
        Transform();
        Health tower = level.tower.GetComponent<Health>();
        // Fire1 without aiming leaves the tower untouched at 100.
        Input.PressButton("Fire1");
        Run(0.1f);
        Assert.Equal(100, tower.CurrentHealth);

        Input.PressButton("Fire2");
        // After 0.5 s of aiming, the aim direction points within 1° of the tower, the nearest
        // living enemy. One shot takes it from 100 to 50, and the enemy slider shows 50 of a
        // maximum of 100.
        Run(0.5f);
        Vector3 gun = level.player.controllers[1].transform.position;
        Assert.True(Vector3.Angle(level.player.direction, level.tower.transform.position - gun) < 1);
        Input.PressButton("Fire1");
        Run(0.1f);
        Assert.Equal(50, tower.CurrentHealth);
        Assert.Equal(50, level.player.enemyHealthSlider.value);
        Assert.Equal(100, level.player.enemyHealthSlider.maxValue);
        Assert.True(level.player.enemyHealthSlider.gameObject.activeSelf);

        // A further 50 damage brings the tower from 50 to 0, so after one more frame the aim turns
        // to the remaining living enemy.
        tower.TakeDamage(50);
        Run(0.1f);
        Assert.True(Vector3.Angle(level.player.direction, level.enemy.transform.position - gun) < 1);
    }

    [Fact]
    public void PatrolLoopsChasesAttacksAndFallsBack()
    {
        Level level = new Level("bike");
        Patrol enemy = level.enemy;
        Transform bike = level.player.controllers[0].transform;
        // The patrol loops over its points: destination index 1 after 0.1 s, 2 after 2.3 s, and
        // back to 1 after 9.3 s.
        Run(0.1f);
        Assert.Equal(Patrol.State.Run, enemy.AIState);
        Assert.Equal(1, enemy.destPoint);
        Run(2.2f);
        Assert.Equal(2, enemy.destPoint);
        Run(7);
        Assert.Equal(1, enemy.destPoint);

        // Placing the bike 15 units behind on z starts a chase. Within 2 s the enemy is attacking,
        // plays its "Shoot" animation and has lowered the player's health below 100.
        bike.position = enemy.transform.position - new Vector3(0, 0, 15);
        Run(0.1f);
        Assert.Equal(Patrol.State.Chase, enemy.AIState);
        Run(2);
        Assert.Equal(Patrol.State.Attack, enemy.AIState);
        Assert.True(enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Shoot"));
        Assert.True(level.player.myHealth.CurrentHealth < 100);

        // At 12 units the enemy leaves Attack within one frame. After 0.2 s of chasing it is
        // closer than 11.5 units, and at 40 units it returns to patrolling.
        bike.position = enemy.transform.position - new Vector3(0, 0, 12);
        Run(0.02f);
        Assert.Equal(Patrol.State.Chase, enemy.AIState);
        Run(0.2f);
        Assert.True(Vector3.Distance(bike.position, enemy.transform.position) < 11.5f);
        bike.position = enemy.transform.position - new Vector3(0, 0, 40);
        Run(0.02f);
        Assert.Equal(Patrol.State.Run, enemy.AIState);
    }

    [Fact]
    public void KilledEnemiesCountDownObjectivesAndStop()
    {
        Level level = new Level("bike");
        int deaths = 0;
        Patrol.EnemyDeath onDeath = () => deaths++;
        Patrol.OnEnemyDeath += onDeath;
        try
        {
            // The level starts with 4 objectives (see the non-objective cases below). The enemy's
            // death leaves 3 and the tower's leaves 2. The enemy's position, recorded 0.1 s after
            // death, is unchanged a second later, so its body stays put.
            Run(0.5f);
            level.enemy.GetComponent<Health>().TakeDamage(100);
            Run(0.1f);
            Vector3 fallen = level.enemy.transform.position;
            Run(1);
            Assert.Equal(1, deaths);
            Assert.Equal(3, LevelManager.Instance.Objectives);
            Assert.Equal(fallen, level.enemy.transform.position);
            Assert.True(level.enemy.deathEffectt.isPlaying);

            level.tower.GetComponent<Health>().TakeDamage(100);
            Run(0.1f);
            Assert.Equal(2, LevelManager.Instance.Objectives);
            // Expects the tower's model reference to compare equal to null once the tower is dead.
            Assert.True(level.tower.toweModel == null);

            // Host.Clear empties the world so a new Level starts from scratch. With isObjective
            // cleared, the enemy's death leaves the count at 4.
            Host.Clear();
            level = new Level("bike");
            level.enemy.isObjective = false;
            level.enemy.GetComponent<Health>().TakeDamage(100);
            Assert.Equal(4, LevelManager.Instance.Objectives);

            Host.Clear();
            level = new Level("bike");
            level.enemy.isObjective = false;
            Level.Make("DeathSound").AddComponent<AudioSource>();
            // The hammer is a trigger tagged "Weapon" and is placed on the enemy, so the stub's
            // Physics.Step sends OnTriggerEnter. Within 0.1 s this brings the enemy's health to 0
            // without touching the objective count.
            GameObject hammer = Level.Make("Hammer", level.player.transform);
            hammer.tag = "Weapon";
            hammer.AddComponent<Collider>().isTrigger = true;
            hammer.transform.position = level.enemy.transform.position;
            Run(0.1f);
            Assert.Equal(0, level.enemy.health);
            Assert.Equal(4, LevelManager.Instance.Objectives);
        }
        finally
        {
            Patrol.OnEnemyDeath -= onDeath;
        }
    }

    [Fact]
    public void DeathKillsTheCurrentFormAndReviveRestoresEveryForm()
    {
        Level level = new Level("bike");
        MyBike bike = level.player.controllers[0].GetComponent<MyBike>();
        Run(0.1f);
        // 100 damage kills the player in the same call: the active bike component is disabled and
        // the game status becomes "Loose".
        level.player.myHealth.TakeDamage(100);
        Assert.False(bike.enabled);
        Assert.Equal("Loose", GameManager.Instance.GameStatus);

        // OnRevive restores every form, including the robot that was never active: the bike is
        // re-enabled, health returns to 100 and the robot's animator is back in "Locomotion".
        level.player.gameObject.SendMessage("OnRevive");
        Assert.True(bike.enabled);
        Assert.False(level.player.myHealth.isDead);
        Assert.Equal(100, level.player.myHealth.CurrentHealth);
        Assert.True(level.player.controllers[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Locomotion"));
    }
}
