// The start: plays the engine's part for one short run. It builds one scene in code, delivers the
// trigger and collision messages, runs the frames, and prints what the scripts did.
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Each call makes one new object holding one component; the GameObject constructor already adds
// the object to Engine.scene, so nothing else is needed to put it in the scene.
static T Add<T>(string name, string tag = "Untagged") where T : Component, new() =>
    new GameObject(name) { tag = tag }.AddComponent<T>();
static void Say(string line) => System.Console.WriteLine(line);

// The player's car comes from a prefab, kept inactive.
var prefab = new GameObject("Car") { tag = "Player" };
prefab.AddComponent<Collider>();
prefab.AddComponent<RCC_CarControllerV3>().maxspeed = 60;
// Inactive, the prefab is skipped by the frame loop, FindGameObjectWithTag and OverlapSphere; the
// stub's Instantiate builds a fresh object, so the car below is active and is the only Player
// found.
prefab.SetActive(false);
var car = GameObject.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.AngleAxis(0, Vector3.up));
var camera = Add<RCC_Camera>("Camera", "Cam");
Add<bl_HudManager>("Hud", "HudSystem");
var respawn = Add<PlayerReSpawned>("RespawnPoint", "RespawnPos");
respawn.damageHealthBar = Add<Image>("DamageBar");
respawn.blackPanel = new GameObject("BlackPanel");
respawn.playerReSpawnPrefab = prefab;

var checkpoint = Add<WayEffectedPlayer>("Checkpoint");
checkpoint.transform.position = new Vector3(0, 0, 50);
checkpoint.angleWay = 90;
var cameraZone = Add<WayCam>("CameraZone");
cameraZone.keyV = 2;
var enemy = Add<EnemyMovement>("EnemyZone");
enemy.partCol = new GameObject("EnemyPart");
var blast = Add<BounceAI>("Blast");
blast.popUpText = Add<Text>("PopUp").gameObject;
blast.num3point = new GameObject("ThreePoints");
blast.num10point = new GameObject("TenPoints");
// The car stands at the origin, so these blocks lie 1, 2 and 6 units from it; the printout below
// treats the first two as near the blast and the third as far.
var blocks = new[] { new Vector3(1, 0, 0), new Vector3(0, 0, -2), new Vector3(6, 0, 0) }.Select(position =>
{
    var block = Add<Rigidbody>("Block", "Blocks");
    block.gameObject.AddComponent<Collider>();
    block.transform.position = position;
    return block;
}).ToArray();
var truck = Add<AudioSource>("Truck");
truck.gameObject.AddComponent<AudioTruck>();
var crate = Add<DestroyInSecond>("Crate").gameObject;
var ads = Add<UnityAdCall>("AdCaller");
var carCollider = car.GetComponent<Collider>();

// 0.6 s at 0.02 s a frame is 30 frames; the first of them calls Start on every script built above.
Engine.Run(0.6f);
Say($"blast: {PowerUpCollector.powerPoint} points, popup \"{blast.popUpText.GetComponent<Text>().text}\", " +
    $"3-point graphic {blast.num3point.activeSelf}, 10-point graphic {blast.num10point.activeSelf}");
Engine.Run(2f);
Say($"blast two seconds on: near blocks pushed to {blocks[0].transform.position} and {blocks[1].transform.position}, " +
    $"in the scene {Engine.scene.Contains(blocks[0].gameObject) || Engine.scene.Contains(blocks[1].gameObject)}; " +
    $"far block at {blocks[2].transform.position}, in the scene {Engine.scene.Contains(blocks[2].gameObject)}");

// SendMessage calls the handler at once, with no frame run, so the printed values show only that
// message's effect.
checkpoint.gameObject.SendMessage("OnTriggerEnter", carCollider);
Say($"checkpoint: respawn point {respawn.pPos}, yaw {respawn.vpos}");

cameraZone.gameObject.SendMessage("OnTriggerEnter", carCollider);
Say($"camera zone: view {camera.view} on entering");
Engine.Run(1f);
Say($"camera zone: view {camera.view} a second later");

enemy.gameObject.SendMessage("OnTriggerEnter", carCollider);
Say($"enemy zone: entering sets maxspeed {car.GetComponent<RCC_CarControllerV3>().maxspeed}, part shown {enemy.partCol.activeSelf}");
enemy.gameObject.SendMessage("OnTriggerExit", carCollider);
Say($"enemy zone: leaving sets maxspeed {car.GetComponent<RCC_CarControllerV3>().maxspeed}, part shown {enemy.partCol.activeSelf}");

// audioT is one static value shared by every AudioTruck; each 0.02 s run below is exactly one
// frame.
AudioTruck.audioT = 1;
Engine.Run(0.02f);
Say($"truck: sound on {truck.enabled} in the frame after audioT is set");
Engine.Run(0.02f);
Say($"truck: sound on {truck.enabled} in the frame after that");

crate.SendMessage("OnCollisionEnter", new Collision { gameObject = car });
Engine.Run(2f);
Say($"crate hit by the car: in the scene {Engine.scene.Contains(crate)} two seconds later");

Say($"ads: initialised {Advertisement.isInitialized} after Start");
ads.ShowAd();

respawn.ResetPlayer();
Engine.Run(1f);
Say($"reset: the car stands at {GameObject.FindGameObjectWithTag("Player").transform.position} one second later");

// Each round sets respwanValue and runs 3.1 s, which is 155 frames; the tests expect the third
// respawn to load scene 7, and the stub's LoadScene empties Engine.scene, so the Player lookup
// then gives null and the first branch prints.
for (int i = 1; i <= 3; i++)
{
    PlayerReSpawned.respwanValue = 1;
    Engine.Run(3.1f);
    var player = GameObject.FindGameObjectWithTag("Player");
    Say(player == null
        ? $"respawn {i}: scene {SceneManager.GetActiveScene().buildIndex} loaded"
        : $"respawn {i}: damage bar {respawn.damageHealthBar.fillAmount}, car at {player.transform.position}");
}
