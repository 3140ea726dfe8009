/*
 * Checks the game scripts on the stub engine: each test builds its objects with small helpers,
 * sends trigger and collision messages by hand, advances whole 0.02-second frames with Engine.Run
 * and then asserts on positions, flags and static values. Engine.scene and static fields such as
 * PowerUpCollector.powerPoint, AudioTruck.audioT and PlayerReSpawned.respwanValue outlive a test,
 * so parallel runs are turned off and point checks compare with a value read beforehand.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its few objects in an empty scene, as the example does, and runs the frames.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with Engine.scene emptied;
    /// timers left from an earlier test are dropped by RunDue because their owners are no longer in
    /// the scene.
    /// </summary>
    public GameTests() => SceneManager.LoadScene(0);

    static T Add<T>(string tag = "Untagged") where T : Component, new() =>
        new GameObject(typeof(T).Name) { tag = tag }.AddComponent<T>();

    static bool InScene(Component component) => Engine.scene.Contains(component.gameObject);

    /// <summary>
    /// The car starts at maxspeed 30, so the tests can tell its own value from the 0 and 60 that
    /// the enemy zone is expected to set.
    /// </summary>
    static Collider Car(string tag = "Player")
    {
        var car = Add<Collider>(tag);
        car.gameObject.AddComponent<RCC_CarControllerV3>().maxspeed = 30;
        return car;
    }

    static BounceAI Blast()
    {
        var blast = Add<BounceAI>();
        blast.popUpText = Add<Text>().gameObject;
        blast.num3point = new GameObject("ThreePoints");
        blast.num10point = new GameObject("TenPoints");
        return blast;
    }

    static Rigidbody Block(Vector3 position, string tag = "Blocks")
    {
        var block = Add<Rigidbody>(tag);
        block.gameObject.AddComponent<Collider>();
        block.transform.position = position;
        return block;
    }

    // The respawn point with its damage bar, black panel and car prefab, the camera and the HUD.
    static PlayerReSpawned Respawner()
    {
        // pPos and vpos are set as a checkpoint would set them, the prefab is made inactive so it
        // is neither counted nor found as the Player, and the one frame at the end runs every
        // Start before the test goes on.
        Add<RCC_Camera>("Cam");
        Add<bl_HudManager>("HudSystem");
        var respawn = Add<PlayerReSpawned>("RespawnPos");
        respawn.damageHealthBar = Add<Image>();
        respawn.blackPanel = new GameObject("BlackPanel");
        respawn.playerReSpawnPrefab = Car().gameObject;
        respawn.playerReSpawnPrefab.SetActive(false);
        respawn.pPos = new Vector3(0, 0, 50);
        respawn.vpos = 90;
        Engine.Run(0.02f);
        return respawn;
    }

    static int Players() => Engine.scene.Count(o => o.activeSelf && o.tag == "Player");

    [Fact]
    public void TruckSoundIsOnOnlyInTheFrameAfterAudioTIsSet()
    {
        var sound = Add<AudioSource>();
        sound.gameObject.AddComponent<AudioTruck>();
        // This first frame runs AudioTruck's Start before audioT is set; each later run is exactly
        // one frame.
        Engine.Run(0.02f);
        AudioTruck.audioT = 1;
        Engine.Run(0.02f);
        Assert.True(sound.enabled);
        Engine.Run(0.02f);
        Assert.False(sound.enabled);
    }

    [Fact]
    public void BlastPushesAndCountsABlockNearThePlayerAndRemovesItTwoSecondsLater()
    {
        var blast = Blast();
        Car();
        var block = Block(new Vector3(1, 0, 0));
        int points = PowerUpCollector.powerPoint;
        // 0.54 s is 27 frames, within which the blast is expected to have hit; the block must then
        // be gone 2 s later.
        Engine.Run(0.54f);
        Assert.True(block.velocity.x > 0);
        Assert.True(PowerUpCollector.powerPoint > points);
        Assert.Matches(@"^[1-9]\d* \+ $", blast.popUpText.GetComponent<Text>().text);
        Engine.Run(2f);
        Assert.False(InScene(block));
    }

    [Fact]
    public void BlastShowsTheThreePointGraphicUnderTenHitsAndTheTenPointOneFromTen()
    {
        // Blocks on a unit circle round the car all lie 1 unit away, so every one is in reach; the
        // scene is reloaded each round, but powerPoint keeps its value.
        foreach (int blocks in new[] { 9, 10 })
        {
            SceneManager.LoadScene(0);
            var blast = Blast();
            Car();
            for (int i = 0; i < blocks; i++) Block(new Vector3(MathF.Cos(i), 0, MathF.Sin(i)));
            Engine.Run(0.54f);
            Assert.Equal(blocks < 10, blast.num3point.activeSelf);
            Assert.Equal(blocks >= 10, blast.num10point.activeSelf);
        }
    }

    [Fact]
    public void BlastLeavesBlocksOutOfItsRadiusOrNotTaggedBlocks()
    {
        Blast();
        Car();
        // The far block is 3 units away and the near one carries the wrong tag; after 3 s neither
        // may have moved, scored or left the scene.
        var far = Block(new Vector3(3, 0, 0));
        var untagged = Block(new Vector3(1, 0, 0), "Untagged");
        int points = PowerUpCollector.powerPoint;
        Engine.Run(3f);
        Assert.Equal(points, PowerUpCollector.powerPoint);
        Assert.Equal(new Vector3(3, 0, 0), far.transform.position);
        Assert.Equal(new Vector3(1, 0, 0), untagged.transform.position);
        Assert.True(InScene(far) && InScene(untagged));
    }

    [Fact]
    public void CrateHitByThePlayerIsGoneTwoSecondsLaterAndNotBefore()
    {
        var crate = Add<DestroyInSecond>();
        // The hit from the untagged car must start no timer: the crate has to survive 1.9 s, 95
        // frames, after the Player's hit and be gone once 2.0 s have passed.
        crate.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Car("Untagged").gameObject });
        Engine.Run(1f);
        crate.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Car().gameObject });
        Engine.Run(1.9f);
        Assert.True(InScene(crate));
        Engine.Run(0.1f);
        Assert.False(InScene(crate));
    }

    [Fact]
    public void EnemyZoneHoldsThePlayersCarAndShowsItsPartWhileInside()
    {
        var enemy = Add<EnemyMovement>();
        enemy.partCol = new GameObject("Part");
        Engine.Run(0.02f);
        var other = Car("Untagged");
        enemy.gameObject.SendMessage("OnTriggerEnter", other);
        Assert.Equal(30, other.GetComponent<RCC_CarControllerV3>().maxspeed);
        Assert.False(enemy.partCol.activeSelf);
        var car = Car();
        enemy.gameObject.SendMessage("OnTriggerEnter", car);
        Assert.Equal(0, car.GetComponent<RCC_CarControllerV3>().maxspeed);
        Assert.True(enemy.partCol.activeSelf);
        enemy.gameObject.SendMessage("OnTriggerExit", car);
        // Leaving sets 60, not the car's own 30, so the exit is expected to write that fixed
        // value.
        Assert.Equal(60, car.GetComponent<RCC_CarControllerV3>().maxspeed);
        Assert.False(enemy.partCol.activeSelf);
    }

    [Fact]
    public void RespawnAfterTwoSecondsFillsTheBarAndPutsANewCarAtTheRespawnPoint()
    {
        var respawn = Respawner();
        var hud = GameObject.FindGameObjectWithTag("HudSystem").GetComponent<bl_HudManager>();
        var car = Car();
        PlayerReSpawned.respwanValue = 1;
        // 2.1 s is 105 frames, so bar, panel and HUD are checked mid-respawn; one second later the
        // old car is gone, a new one stands at pPos with the vpos yaw, respwanValue is back to 0,
        // and the HUD returns within two more seconds.
        Engine.Run(2.1f);
        Assert.Equal(0.4f, respawn.damageHealthBar.fillAmount);
        Assert.True(respawn.blackPanel.activeSelf);
        Assert.False(hud.enabled);
        Engine.Run(1f);
        Assert.False(InScene(car));
        var player = GameObject.FindGameObjectWithTag("Player");
        Assert.Equal(new Vector3(0, 0, 50), player.transform.position);
        Assert.Equal(Quaternion.AngleAxis(90, Vector3.up), player.transform.rotation);
        Assert.False(respawn.blackPanel.activeSelf);
        Assert.Equal(0, PlayerReSpawned.respwanValue);
        Assert.False(hud.enabled);
        Engine.Run(2f);
        Assert.True(hud.enabled);
    }

    [Fact]
    public void ResetPlayerPutsANewCarAtTheRespawnPointASecondLater()
    {
        var respawn = Respawner();
        var car = Car();
        // No frame runs between the call and the check, so the old car must leave at once; the new
        // one appears within a second.
        respawn.ResetPlayer();
        Assert.False(InScene(car));
        Engine.Run(1f);
        Assert.Equal(new Vector3(0, 0, 50), GameObject.FindGameObjectWithTag("Player").transform.position);
        Assert.Equal(0, respawn.damageHealthBar.fillAmount);
    }

    [Fact]
    public void ResetIsIgnoredDuringARespawnAndTheThirdRespawnLoadsScene7()
    {
        var respawn = Respawner();
        var car = Car();
        PlayerReSpawned.respwanValue = 1;
        Engine.Run(2.1f);
        // This reset comes mid-respawn and must leave the car in place; the runs after it finish
        // the first respawn and do a second, and the third run expects scene 7 with no Player
        // left, since LoadScene empties the scene.
        respawn.ResetPlayer();
        Assert.True(InScene(car));
        Engine.Run(1f);
        Assert.Equal(1, Players());
        PlayerReSpawned.respwanValue = 1;
        Engine.Run(3.1f);
        Assert.Equal(1, Players());
        PlayerReSpawned.respwanValue = 1;
        Engine.Run(2.1f);
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, Players());
    }

    [Fact]
    public void CheckpointStoresTheRespawnPointWhenThePlayerEnters()
    {
        var respawn = Add<PlayerReSpawned>("RespawnPos");
        var checkpoint = Add<WayEffectedPlayer>();
        checkpoint.transform.position = new Vector3(0, 0, 50);
        checkpoint.angleWay = 90;
        checkpoint.gameObject.SendMessage("OnTriggerEnter", Car("Untagged"));
        Assert.Equal(default, respawn.pPos);
        checkpoint.gameObject.SendMessage("OnTriggerEnter", Car());
        Assert.Equal(new Vector3(0, 0, 50), respawn.pPos);
        Assert.Equal(90, respawn.vpos);
    }

    [Fact]
    public void CameraZoneChangesTheViewAndBackASecondLater()
    {
        var camera = Add<RCC_Camera>("Cam");
        var zone = Add<WayCam>();
        zone.keyV = 2;
        zone.gameObject.SendMessage("OnTriggerEnter", Car());
        Assert.Equal(1, camera.view);
        Engine.Run(1f);
        Assert.Equal(0, camera.view);
    }

    [Fact]
    public void CameraZoneTriggerNeedsKeyVAboveOneWhileACollisionDoesNotAndBothWaitOutTheCooldown()
    {
        var camera = Add<RCC_Camera>("Cam");
        var zone = Add<WayCam>();
        zone.keyV = 1;
        var car = Car();
        // With keyV 1 the trigger does nothing but the collision switches the view; one second
        // later neither message may leave the view other than 0, and only after 5.2 s more, 260
        // frames, does a collision switch it again.
        zone.gameObject.SendMessage("OnTriggerEnter", car);
        Assert.Equal(0, camera.view);
        zone.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = car.gameObject });
        Assert.Equal(1, camera.view);
        Engine.Run(1f);
        zone.keyV = 2;
        zone.gameObject.SendMessage("OnTriggerEnter", car);
        zone.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = car.gameObject });
        Assert.Equal(0, camera.view);
        Engine.Run(5.2f);
        zone.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = car.gameObject });
        Assert.Equal(1, camera.view);
    }

    [Fact]
    public void AdCallerShowsAnAdAfterItsStart()
    {
        var ads = Add<UnityAdCall>();
        // One frame runs Start first, and Console output is redirected so the stub's printed line
        // can be matched.
        Engine.Run(0.02f);
        var output = new StringWriter();
        Console.SetOut(output);
        ads.ShowAd();
        Assert.Contains("ad shown", output.ToString());
    }
}
