/*
 * Opens a level-1 race and advances it frame by frame to check the opponent's riding. This covers
 * following waypoints and counting laps, dodging an obstacle, backing out when stuck, holding the
 * brake zone's speed and stopping at the finish. It also checks the close-zone gate that opens the
 * quick loop, the Players spawner and PositionMatch spawn placement. Trigger callbacks are fired
 * with SendMessage on prepared colliders, so each test decides exactly when a zone is entered or
 * left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Opponents and track: Bike_AI, BikeControl, Brake, OpponetsGeneration, Players, PositionMatch (jobs A1-A6, O1, O2).</summary>
public class TrackTests : Fresh
{
	Bike_AI ai;
	BikeControl bike;

	/// <summary>
	/// Not run by the test framework. Each test calls it first to open the race and take the
	/// scene's Bike_AI and the BikeControl on the same object.
	/// </summary>
	void Start() {
		GuiManger.LevelNum = 1;
		Race();
		ai = Scenes.Find<Bike_AI>();
		bike = ai.GetComponent<BikeControl>();
	}

	/// <summary>
	/// Velocity in the bike's own frame: positive z means rolling forward, negative means
	/// reversing.
	/// </summary>
	float Forward { get { return bike.transform.InverseTransformDirection(bike.GetComponent<Rigidbody>().velocity).z; } }

	[Fact]
	public void A1_TheOpponentRidesItsWaypointLoopAndCountsALap() {
		Start();
		float least = 1f;
		Scenes.Until(() => ai.currentWaypoint == 1);
		Vector3 first = bike.transform.position;
		Assert.True(first.z > 100f && first.x < 40f);
		// Tracks the lowest throttle over a lap. After one lap the waypoint index wraps to 0,
		// having passed four waypoints.
		Scenes.Until(() => { least = System.Math.Min(least, bike.accel); return ai.lap == 1; });
		Assert.Equal((0, 4), (ai.currentWaypoint, ai.totalWaypointPassed));
		Assert.True(bike.speed > 50f);
		// Turning eases the throttle.
		Assert.InRange(least, 0.5f, 0.99f);
	}

	[Fact]
	public void A2_AnObstacleOnTheLeftRaysSteersRight() {
		Start();
		Steps(2);
		Assert.False(ai.ignoreWaypointNow);
		Assert.True(bike.steer < 0f);
		Vector3 at = bike.transform.position;
		BoxCollider rock = new GameObject("Rock").AddComponent<BoxCollider>();
		rock.size = new Vector3(2f, 2f, 2f);
		// A 2-unit box placed 1.5 to the left and 8 ahead in world space lies in the rays' path,
		// so the AI drops its waypoint and steers the other way.
		rock.transform.position = at + new Vector3(-1.5f, 0.4f, 8f);
		Steps(2);
		Assert.True(ai.ignoreWaypointNow);
		Assert.True(bike.steer > 0f);
	}

	[Fact]
	public void A3_StuckForTwoSecondsItReversesToSpeed30ThenDrivesOn() {
		Start();
		// Brief slow moments with driving between them don't add up.
		for (int moment = 0; moment < 4; moment++) {
			// Each burst zeroes the speed for 30 frames and is followed by 50 normal frames. The
			// bike still ends up moving forward, so the bursts never add up to being stuck.
			for (int frame = 0; frame < 30; frame++) { bike.speed = 0f; Engine.Step(); }
			Steps(50);
		}
		Assert.True(Forward > 0f);
		// A wall in front: the bike gets nowhere.
		int frames = 0;
		// With speed held at zero every frame, the AI switches to full reverse after 100 to 103
		// frames.
		Scenes.Until(() => { bike.speed = 0f; frames++; return bike.accel == -1f; });
		Assert.InRange(frames, 100, 103);
		// It reverses until the speed reaches at least 30, then throttles forward again while
		// still moving backward.
		Scenes.Until(() => bike.accel == 1f);
		Assert.True(bike.speed >= 30f && Forward < 0f);
		Scenes.Until(() => Forward > 0f);
		Steps(50);
		Assert.InRange(bike.accel, 0.5f, 1f);
		Assert.True(Forward > 0f);
	}

	[Fact]
	public void A4_InTheBrakeZoneTheOpponentRollsAtTheSpeedLimitAndLeavingItDrivesOn() {
		Start();
		Steps(200);
		GameObject zone = GameObject.FindGameObjectWithTag("Brake");
		// Both callbacks are sent, the zone's and the bike's, so each side handles the entry.
		// Brake.targetSpeed then reads 30.
		zone.SendMessage("OnTriggerEnter", ai.GetComponent<Collider>());
		ai.gameObject.SendMessage("OnTriggerEnter", zone.GetComponent<Collider>());
		Assert.Equal(30f, Brake.targetSpeed);
		Vector3 entered = bike.transform.position;
		Steps(50);
		Assert.True(bike.brake);
		Assert.Equal(30f, bike.speed);
		// The bike brakes and holds exactly 30, yet still covers more than 5 units.
		Assert.True((bike.transform.position - entered).magnitude > 5f);
		ai.gameObject.SendMessage("OnTriggerExit", zone.GetComponent<Collider>());
		Steps(10);
		Assert.False(bike.brake);
		Assert.True(bike.speed > 30f);
	}

	[Fact]
	public void A5_AtTheFinishTheOpponentBrakesThenLeavesAIControl() {
		Start();
		Steps(100);
		ai.gameObject.SendMessage("OnTriggerEnter", Zone("lcom"));
		// After the finish trigger the bike keeps riding for at least 95 frames, then brakes to a
		// stop within 10 more.
		Steps(95);
		Assert.False(bike.brake);
		Steps(10);
		Assert.True(bike.brake);
		Assert.Equal(0f, bike.speed);
		// Leaving the zone sets both static lose flags and takes the bike off AI: activeControl
		// goes off, control goes on and Computer_Car_Script is disabled.
		ai.gameObject.SendMessage("OnTriggerExit", Zone("lcom"));
		Assert.True(GameManager.lose && Bike_AI.lose);
		Assert.False(bike.activeControl);
		Assert.True(bike.control);
		Assert.False(ai.GetComponent<Computer_Car_Script>().enabled);
	}

	[Fact]
	public void A6_AnOpponentOrThePlayerLeavingTheCloseZoneOpensTheQuickLoop() {
		foreach (string rider in new[] { "Opponents", "Player" }) {
			// Start reopens the race for each rider tag, so the second run also begins with the
			// gate closed.
			Start();
			OpponetsGeneration gate = Scenes.Find<OpponetsGeneration>();
			Assert.False(gate.LoopOn.activeSelf);
			GameObject.FindGameObjectWithTag(rider).SendMessage("OnTriggerExit", Zone("Close"));
			Engine.Step();
			Assert.True(gate.LoopOn.activeSelf);
			Assert.False(gate.Blockage.activeSelf);
			Assert.False(gate.GetComponent<BoxCollider>().enabled);
			Assert.True(gate.Agay.GetComponent<BoxCollider>().enabled);
			Assert.False(BikeControl.QuickLoop || Bike_AI.quickRm);
		}
	}

	[Fact]
	public void O1_PlayersPutsARandomOpponentPlayerPaintAndRidersOnTrack() {
		Start();
		// The rear camera is switched on first so the last check shows Players turning it off.
		GameObject.FindGameObjectWithTag("Camera").GetComponent<Camera>().enabled = true;
		Players players = new GameObject("Players").AddComponent<Players>();
		players.Opponents = Scenes.Objects("Opponent", 2);
		players.Player = Scenes.Objects("Player", 1);
		players.txt1 = new[] { new Texture(), new Texture(), new Texture(), new Texture() };
		players.Character = Scenes.Objects("Character", 4);
		players.CharacterPolice = Scenes.Objects("Police", 4);
		Engine.Step();
		// Exactly one object from each pool is active, and the bikebody paint is one of the four
		// textures.
		Assert.Single(players.Opponents, o => o.activeSelf);
		Assert.True(players.Player[0].activeSelf);
		Assert.Single(players.Character, o => o.activeSelf);
		Assert.Single(players.CharacterPolice, o => o.activeSelf);
		Assert.Contains(GameObject.FindWithTag("bikebody").GetComponent<Renderer>().materials[0].mainTexture, players.txt1);
		Assert.False(GameObject.FindGameObjectWithTag("Camera").GetComponent<Camera>().enabled);
	}

	[Fact]
	public void O2_PositionMatchPutsThePlayerAndOpponentsOnTheirSpawnPoints() {
		GuiManger.LevelNum = 1;
		Scenes.Load("Levels");
		GameObject[] opponents = { GameObject.FindGameObjectWithTag("Opponents"), new GameObject("oppo2"), new GameObject("oppo3") };
		for (int n = 2; n <= 3; n++) {
			opponents[n - 1].AddComponent<PositionMatch>();
			// Spawn points named and tagged 2Pos and 3Pos sit at x = 20 and x = 30. The first
			// opponent uses the scene's own 1Pos.
			GameObject spawn = new GameObject(n + "Pos");
			spawn.tag = spawn.name;
			spawn.transform.position = new Vector3(10f * n, 0f, 5f);
		}
		Engine.Step();
		for (int n = 1; n <= 3; n++) {
			Vector3 offset = opponents[n - 1].transform.position - GameObject.FindGameObjectWithTag(n + "Pos").transform.position;
			Assert.True(offset.magnitude < 0.1f);
			Assert.False(opponents[n - 1].GetComponent<PositionMatch>().enabled);
		}
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Assert.True((player.transform.position - GameObject.FindGameObjectWithTag("PlayerPos").transform.position).magnitude < 0.1f);
		// PositionMatch disables itself on the opponents but stays enabled on the player.
		Assert.True(player.GetComponent<PositionMatch>().enabled);
	}
}
