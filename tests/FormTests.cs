/*
 * Checks the three player forms, one level each: the bike's steering, lean and wheel poses; the
 * aircraft's held camera, healing, pitch and death; and the deer's camera-relative walking,
 * falling, healing, attack and revival. Each test advances time with Scene.Run and reads the
 * form's own component along with the CameraManager, GameManager and LevelManager singletons.
 */
using UnityEngine;
using Xunit;

public class FormTests : Scene
{
    [Fact]
    public void BikeRidesOnThrottleTurnsWithSpeedAndLeansOnlyWhileSteering()
    {
        Level level = new Level("bike");
        Transform bike = level.player.controllers[0].transform;
        MyBike myBike = bike.GetComponent<MyBike>();
        // Steering with no throttle for 0.5 s keeps the heading at 0 but leans the bike.
        // eulerAngles runs from 0 to 360, so a small negative lean reads as above 180.
        Input.SetAxis("Horizontal", 1);
        Run(0.5f);
        Assert.Equal(0, bike.eulerAngles.y, 2);
        Assert.True(bike.eulerAngles.z > 180);

        Input.SetAxis("Horizontal", 0);
        // Throttle alone for 1 s carries the bike more than 2 units along z with x held at 0, and
        // the lean returns to 0.
        Input.SetAxis("Vertical", 1);
        Run(1);
        Assert.True(bike.position.z > 2);
        Assert.Equal(0, bike.position.x, 2);
        Assert.Equal(0, bike.eulerAngles.z, 2);

        Input.SetAxis("Horizontal", 1);
        Run(0.5f);
        // Once moving, steering turns the heading past 10°. The wheel meshes then sit exactly on
        // their wheel colliders' poses.
        Assert.True(bike.eulerAngles.y > 10);
        Assert.Equal(myBike.frontWheel.transform.position, myBike.frontWheelTrans.position);
        Assert.Equal(myBike.rearWHeel.transform.position, myBike.rearWHeelTrans.position);
    }

    [Fact]
    public void AircraftHoldsTheCameraHealsPitchesFliesAndDies()
    {
        Level level = new Level("aircraft");
        GameObject craft = level.player.controllers[0];
        AirCraft airCraft = craft.GetComponent<AirCraft>();
        Health health = level.player.myHealth;
        craft.transform.rotation = Quaternion.Euler(0, 180, 0);
        Assert.True(craft.GetComponent<AudioSource>().isPlaying);
        Assert.True(CameraManager.singelton.holdCamera);
        Run(1);
        // Health is changed between disabling and re-enabling the component. From 40 it heals to
        // 43 in 0.5 s, and 10 s later it is 100 rather than above it, so healing stops at the
        // maximum.
        airCraft.enabled = false;
        health.CurrentHealth = 40;
        airCraft.enabled = true;
        Run(0.5f);
        Assert.Equal(43, health.CurrentHealth);
        Run(10);
        Assert.Equal(100, health.CurrentHealth);

        Input.SetAxis("Vertical", 1);
        Run(3);
        // Full pitch input for 3 s settles at eulerAngles.x of 300, a 60° nose-up pitch written in
        // the 0–360 range. The craft climbs above 1, and both its velocity and the camera point
        // within 10° of its nose.
        Assert.Equal(300, craft.transform.eulerAngles.x, 0);
        Assert.True(craft.transform.position.y > 1);
        Assert.True(Vector3.Angle(craft.GetComponent<Rigidbody>().velocity, craft.transform.forward) < 10);
        Assert.True(Vector3.Angle(CameraManager.singelton.transform.forward, craft.transform.forward) < 10);

        airCraft.enabled = false;
        health.CurrentHealth = 50;
        airCraft.enabled = true;
        // From 50, 60 damage gives -10, which shows health isn't clamped at 0. Death also sets
        // "Loose" and releases the held camera.
        health.TakeDamage(60);
        Run(1);
        Assert.Equal("Loose", GameManager.Instance.GameStatus);
        Assert.False(CameraManager.singelton.holdCamera);
        Assert.Equal(-10, health.CurrentHealth);
    }

    [Fact]
    public void DeerWalksStandsFallsHealsAttacksDiesAndRevives()
    {
        Level level = new Level("deer");
        GameObject deer = level.player.controllers[0];
        DeerControllers controller = deer.GetComponent<DeerControllers>();
        Animator anim = deer.GetComponent<Animator>();
        // With the camera yawed 90°, 1 s of forward input walks the deer about 5 units along +x
        // (compared to 0 decimals) while it stays at ground height.
        CameraManager.singelton.transform.rotation = Quaternion.Euler(0, 90, 0);
        Input.SetAxis("Vertical", 1);
        Run(1);
        Input.SetAxis("Vertical", 0);
        Assert.Equal(5, deer.transform.position.x, 0);
        Assert.Equal(0, deer.transform.position.y, 3);
        Assert.True(Vector3.Angle(deer.transform.forward, Vector3.right) < 10);

        level.player.myHealth.CurrentHealth = 50;
        Run(1);
        // Healing raises 50 to about 51 in one second, compared to one decimal.
        Assert.Equal(51, level.player.myHealth.CurrentHealth, 1);

        // Placed far off at x 300, the deer goes airborne and falls below 0. Put back 0.5 above
        // its start, it lands, returns to normal and sits at 0 height again.
        deer.transform.position = new Vector3(300, 0, 0);
        Run(0.1f);
        Assert.Equal(DeerState.onAir, controller.curState);
        Assert.True(deer.transform.position.y < 0);
        deer.transform.position = new Vector3(0, 0.5f, 0);
        Run(0.1f);
        Assert.Equal(DeerState.normal, controller.curState);
        Assert.Equal(0, deer.transform.position.y, 3);

        controller.MouseDownAttack();
        Assert.True(anim.GetBool("IsAttack"));
        Assert.True(controller.attackAudio.isPlaying);
        controller.MouseUpAttack();
        Assert.False(anim.GetBool("IsAttack"));

        // Die_Now is picked up on the next frame and sets the speed to 0. OnRevive restores the
        // speed of 33.
        controller.Die_Now = true;
        Run(0.1f);
        Assert.True(LevelManager.Instance.IsPlayerDie);
        Assert.Equal("Loose", GameManager.Instance.GameStatus);
        Assert.Equal(0, controller.moveSpeed);
        level.player.gameObject.SendMessage("OnRevive");
        Assert.Equal(33, controller.moveSpeed);
    }
}
