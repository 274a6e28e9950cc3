/*
 * Tests for scene components, run against the engine that TestSetup drives. Each test starts with
 * reset(), which wipes PlayerPrefs and the engine. It then builds GameObjects by hand, sets the
 * fields a scene file would set, and either calls the component's handlers directly or advances
 * frames with Engine.tick or run. The helpers inactive, collider, replacer and mesh build the
 * fixtures. Because GameState, Levels, QualityController and PlayerPrefs are shared singletons,
 * the tests rely on TestSetup turning off parallel runs.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static TestSetup;

public class SceneComponentTests
{
	/// <summary>
	/// A component whose fields are set before it wakes, as the scene file would set them.
	/// </summary>
	static T inactive<T>(string name, out GameObject go) where T : Component
	{
		// The object is deactivated before the component is added, so Awake waits until the
		// caller's SetActive(true), and every field assigned in between is already in place when
		// it runs.
		go = new GameObject(name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The layer decides whether a component's mask accepts this collider; withRigidbody false
	/// gives a collider with no body, which tests use to check that such colliders are passed over.
	/// </summary>
	static Collider collider(int layer, bool withRigidbody)
	{
		GameObject go = new GameObject("Other");
		go.layer = layer;
		if (withRigidbody) go.AddComponent<Rigidbody>();
		return go.AddComponent<Collider>();
	}

	[Fact]
	public void keyCollisionCollectsOnlyForLayersInTheMaskUsingTheParentSpawner()
	{
		reset();
		RandomSpawner spawner = new GameObject("Spawner").AddComponent<RandomSpawner>();
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		Receiver other = new GameObject("Other receiver").AddComponent<Receiver>();
		GameObject door = new GameObject("Door");
		KeyCollision key = new GameObject("Key").AddComponent<KeyCollision>();
		key.transform.parent = spawner.transform;
		// 1 << 8 is 256, a mask with only layer 8 set, so the layer-9 collider below must be
		// ignored.
		key.collisionMask = new LayerMask { value = 1 << 8 };
		key.eventReceiver = receiver.gameObject;
		key.methodName = "collected";
		// The null entries here and in the destroy list check that empty slots are skipped without
		// throwing.
		key.otherObjectsToCall = new List<EventReceiverData> { null, new EventReceiverData { receiver = other.gameObject, method = "collected" } };
		key.objectsToDestroyOnCollect = new List<GameObject> { door, null };
		key.keyInteraction = new GameObject("Gate").AddComponent<Interaction>();

		key.OnTriggerEnter(collider(9, false));
		Assert.Equal(0, spawner.usedCount);
		// Unity's overloaded == reports destroyed objects as null, so this checks that the key
		// survived the ignored hit.
		Assert.True(key != null);

		key.OnTriggerEnter(collider(8, false));
		// A second hit in the same frame must not collect again: usedCount stays 1 and each
		// receiver gets exactly one call.
		key.OnTriggerEnter(collider(8, false));
		Assert.Equal(1, spawner.usedCount);
		// spawner is not assigned by the test; the key takes it from the parent set above.
		Assert.Same(spawner, key.spawner);
		Assert.Equal(new[] { "collected Key" }, receiver.calls);
		Assert.Equal(new[] { "collected Key" }, other.calls);
		Assert.True(door == null);
		Assert.True(key.keyInteraction.isActive);
		Assert.True(key == null);
	}

	[Fact]
	public void repulseObjectsPushesRigidbodiesOnItsLayersWhileActivated()
	{
		reset();
		RepulseObjects repulse = inactive<RepulseObjects>("Repulse", out GameObject go);
		repulse.affectedLayersMask = new LayerMask { value = 1 << 4 };
		repulse.shouldAddForce = true;
		repulse.force = 5;
		Collider inside = collider(4, true);
		Collider otherLayer = collider(5, true);
		go.SetActive(true);

		// Before activation, a stay on a matching layer adds no force.
		repulse.OnTriggerStay(inside);
		Assert.Equal(0f, inside.rigidbody.accumulatedForce.z);

		// activeOnStart is set after wake; the tick that follows is what lets the component act on
		// it.
		repulse.activeOnStart = true;
		Engine.tick(Program.FRAME_TIME);
		repulse.OnTriggerStay(inside);
		repulse.OnTriggerStay(otherLayer);
		// Layer 4 but no Rigidbody: this stay must be ignored without an exception.
		repulse.OnTriggerStay(collider(4, false));
		// One stay with force 5 pushes along negative z, giving -5; layer 5 is outside the mask
		// value 1 << 4 and gets nothing.
		Assert.Equal(-5f, inside.rigidbody.accumulatedForce.z);
		Assert.Equal(0f, otherLayer.rigidbody.accumulatedForce.z);

		repulse.shouldAddVelocity = true;
		repulse.velocityValueToSet = 3;
		repulse.OnTriggerStay(inside);
		// The second stay adds force again, -5 + -5 = -10, and with shouldAddVelocity it sets
		// velocity z to 3.
		Assert.Equal(-10f, inside.rigidbody.accumulatedForce.z);
		Assert.Equal(3f, inside.rigidbody.velocity.z);

		repulse.deactivateCollisionHandling();
		repulse.OnTriggerStay(inside);
		// After deactivateCollisionHandling the force stays at -10.
		Assert.Equal(-10f, inside.rigidbody.accumulatedForce.z);
	}

	[Fact]
	public void ragdollFreesTheBodyAndStopsTheAnimationEveryFrameInTest()
	{
		reset();
		GameObject body = new GameObject("Body");
		Animation animation = body.AddComponent<Animation>();
		RagdollController ragdoll = body.AddComponent<RagdollController>();
		Rigidbody part = new GameObject("Arm").AddComponent<Rigidbody>();
		part.isKinematic = true;
		part.useGravity = false;
		Collider partCollider = part.gameObject.AddComponent<Collider>();
		partCollider.enabled = false;
		ragdoll.bodyPartsRigidbodies = new[] { part };
		ragdoll.bodyPartsCollider = new[] { partCollider };

		// Without TEST, a frame leaves the body part kinematic.
		Engine.tick(Program.FRAME_TIME);
		Assert.True(part.isKinematic);

		ragdoll.TEST = true;
		// With TEST set, one frame frees every listed part: not kinematic, gravity on, collider
		// on, and the Animation component disabled.
		Engine.tick(Program.FRAME_TIME);
		Assert.False(part.isKinematic);
		Assert.True(part.useGravity);
		Assert.True(partCollider.enabled);
		Assert.False(animation.enabled);
	}

	static QualityMeshReplacer replacer(int quality, bool sharedSkeleton, out SkinnedMeshRenderer lq, out SkinnedMeshRenderer hq)
	{
		// The quality level is set before the replacer wakes, and minimumQualityToReplace is 1.
		// Level 2 keeps the HQ mesh; level 1 keeps the LQ mesh.
		QualityController.Instance.QualityLevel = quality;
		QualityMeshReplacer qmr = inactive<QualityMeshReplacer>("Npc", out GameObject go);
		go.AddComponent<Animation>();
		lq = mesh("LQ");
		hq = mesh("HQ");
		// Sharing the root bone makes both meshes use the LQ skeleton, so removing the HQ mesh
		// must not remove that skeleton.
		if (sharedSkeleton) hq.rootBone = lq.rootBone;
		qmr.minimumQualityToReplace = 1;
		qmr.lqMesh = lq;
		qmr.hqMesh = hq;
		go.SetActive(true);
		return qmr;
	}

	static SkinnedMeshRenderer mesh(string name)
	{
		SkinnedMeshRenderer smr = new GameObject(name).AddComponent<SkinnedMeshRenderer>();
		// Both meshes start inactive, so an activeSelf of true shows that the replacer switched on
		// the mesh it kept.
		smr.gameObject.SetActive(false);
		// Each root bone sits under its own skeleton object; the tests read the skeleton as
		// rootBone.parent.
		Transform skeleton = new GameObject(name + " skeleton").transform;
		smr.rootBone = new GameObject(name + " root").transform;
		smr.rootBone.parent = skeleton;
		return smr;
	}

	[Fact]
	public void qualityMeshReplacerKeepsOneMeshAndTheSharedSkeleton()
	{
		reset();
		QualityMeshReplacer qmr = replacer(2, false, out SkinnedMeshRenderer lq, out SkinnedMeshRenderer hq);
		Transform lqSkeleton = lq.rootBone.parent;
		Assert.True(hq.gameObject.activeSelf);
		// At quality 2 the LQ mesh and its separate skeleton are destroyed, the HQ root bone
		// survives, and the Animation is playing afterwards.
		Assert.True(lq == null);
		Assert.True(lqSkeleton == null);
		Assert.True(hq.rootBone != null);
		Assert.True(qmr.GetComponent<Animation>().isPlaying);

		replacer(1, true, out lq, out hq);
		Assert.True(lq.gameObject.activeSelf);
		Assert.True(hq == null);
		Assert.True(lq.rootBone.parent != null);
	}

	[Fact]
	public void swapNPCMaterialCyclesTheMaterialsAcrossCalls()
	{
		reset();
		SwapNPCMaterial swap = new GameObject("Crowd").AddComponent<SwapNPCMaterial>();
		Material[] materials = { new Material(), new Material(), new Material() };
		swap.maleMaterials = new List<Material>(materials);
		SkinnedMeshRenderer first = new GameObject("A").AddComponent<SkinnedMeshRenderer>();
		// A child with no SkinnedMeshRenderer sits between the renderers and must not use up a
		// material.
		new GameObject("Prop").transform.parent = swap.transform;
		SkinnedMeshRenderer second = new GameObject("B").AddComponent<SkinnedMeshRenderer>();
		first.transform.parent = swap.transform;
		second.transform.parent = swap.transform;

		swap.swapMaterial();
		Assert.Same(materials[0], first.material);
		Assert.Same(materials[1], second.material);
		swap.swapMaterial();
		// Materials are handed out in turn and the sequence carries over between calls: the first
		// call gives 0 and 1, the second gives 2 and then wraps to 0.
		Assert.Same(materials[2], first.material);
		Assert.Same(materials[0], second.material);
	}

	[Fact]
	public void simpleLookatTurnsTowardItsTargetEachFrame()
	{
		reset();
		simpleLookat look = new GameObject("Head").AddComponent<simpleLookat>();
		look.target = new GameObject("Ball").transform;
		// The target is at distance 5 from the origin, so the normalized forward direction is
		// (3/5, 0, 4/5) = (0.6, 0, 0.8), checked to 3 decimals.
		look.target.position = new Vector3(3, 0, 4);

		Engine.tick(Program.FRAME_TIME);

		Assert.Equal(0.6f, look.transform.forward.x, 3);
		Assert.Equal(0.8f, look.transform.forward.z, 3);
	}

	[Fact]
	public void timeControllerEasesTheTimeScaleOverRealTimeAndEndsExactly()
	{
		reset();
		TimeController time = new GameObject("Time").AddComponent<TimeController>();

		time.slowMoFreezeTime();
		// Partway through the freeze (0.375 s) the scale is between 0.5 and 0.6; by 0.875 s it
		// must equal exactly 0.1.
		run(0.375f);
		Assert.InRange(Time.timeScale, 0.5f, 0.6f);
		run(0.5f);
		Assert.Equal(0.1f, Time.timeScale);

		time.slowMoUnFreezeTime();
		// Unfreezing is faster: between 0.5 and 0.6 at 0.25 s, and exactly 1 by 0.55 s.
		run(0.25f);
		Assert.InRange(Time.timeScale, 0.5f, 0.6f);
		run(0.3f);
		Assert.Equal(1f, Time.timeScale);

		// An unfreeze that interrupts a freeze 0.3 s in must still end at exactly 1.
		time.slowMoFreezeTime();
		run(0.3f);
		time.slowMoUnFreezeTime();
		run(0.8f);
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// The overrides record the pause in GameState, which is what togglePause reads to choose which
	/// one to call.
	/// </summary>
	class Gameflow : GameflowControllersBase
	{
		public override void pauseGame() { GameState.Instance.pausedGame = true; }
		public override void resumeGame() { GameState.Instance.pausedGame = false; }
	}

	[Fact]
	public void togglePauseRunsTheDerivedControllersPauseAndResume()
	{
		reset();
		Gameflow gameflow = new GameObject("Gameflow").AddComponent<Gameflow>();

		gameflow.togglePause();
		Assert.True(GameState.Instance.pausedGame);
		gameflow.togglePause();
		Assert.False(GameState.Instance.pausedGame);
	}

	[Fact]
	public void localizationFontChangeShrinksLabelsOutsideTheFourLanguages()
	{
		reset();
		try
		{
			// Localization.language is static, so the finally block puts it back even if an
			// assertion fails.
			Localization.language = "Japanese";
			UILabel label = new GameObject("Title").AddComponent<UILabel>();
			label.width = 205;
			label.height = 50;
			label.gameObject.AddComponent<LocalizationFontChange>();
			Engine.tick(Program.FRAME_TIME);

			Assert.Equal("Arial.ttf", label.trueTypeFont.name);
			// Outside the four languages the label gets Arial.ttf and shrinks by 0.8: 205 becomes
			// 164 and 50 becomes 40.
			Assert.Equal(164, label.width);
			Assert.Equal(40, label.height);

			Localization.language = "German";
			UILabel german = new GameObject("Title").AddComponent<UILabel>();
			german.gameObject.AddComponent<LocalizationFontChange>();
			Engine.tick(Program.FRAME_TIME);
			// German keeps no font override and the default width of 100.
			Assert.Null(german.trueTypeFont);
			Assert.Equal(100, german.width);
		}
		finally
		{
			Localization.language = "English";
		}
	}

	[Fact]
	public void prefsDeleterErasesAllPrefsOnStart()
	{
		reset();
		// setGold stores the "gold" key, which must be gone after the deleter's first frame.
		PrefsKeysMain.setGold(10);
		new GameObject("Deleter").AddComponent<PrefsDeleter>();
		Engine.tick(Program.FRAME_TIME);
		Assert.False(PlayerPrefs.HasKey("gold"));
	}

	[Fact]
	public void togglePauseGoesToResumeOrPauseAsTheGameStateSays()
	{
		reset();
		// The base class is used directly; its pauseGame and resumeGame write warnings to the
		// console, and the test reads those warnings to see which one togglePause called.
		GameflowControllersBase gameflow = new GameObject("Gameflow").AddComponent<GameflowControllersBase>();
		TextWriter console = System.Console.Out;
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		try
		{
			GameState.Instance.pausedGame = true;
			gameflow.togglePause();
			GameState.Instance.pausedGame = false;
			gameflow.togglePause();
		}
		finally
		{
			// The console is restored in finally so later output is not captured by this writer.
			System.Console.SetOut(console);
		}
		string[] lines = log.ToString().Split('\n');
		// A paused state leads to resumeGame and an unpaused state to pauseGame, in that order.
		Assert.StartsWith("Warning: GameflowController. resumeGame()", lines[0]);
		Assert.StartsWith("Warning: GameflowController.pauseGame()", lines[1]);
	}

	[Fact]
	public void timeToUpgradeFollowsItsBranchesAndSavesWhatItForced()
	{
		reset();
		Levels levels = Levels.Instance;
		// Character data must be loaded before checkConditions, which reads the characters.
		MainCharacters.Instance.loadDataFromPrefs();

		// shown before, then a time challenge: no popup
		levels.activeLevelIndex = 0;
		PlayerPrefs.SetInt("timeToUpgradeShown", 1);
		TimeToUpgradeController.checkConditions();
		Assert.False(TimeToUpgradeController.shouldAppear());
		PlayerPrefs.DeleteKey("timeToUpgradeShown");
		GameState.Instance.timeChallengeStarting = true;
		TimeToUpgradeController.checkConditions();
		Assert.False(TimeToUpgradeController.shouldAppear());
		GameState.Instance.timeChallengeStarting = false;

		// the first forced level offers the first character without a gold check
		TimeToUpgradeController.checkConditions();
		Assert.True(TimeToUpgradeController.shouldAppear());
		Assert.True(TimeToUpgradeController.shouldAppearOnStart());
		TimeToUpgradeController.savePrefs();
		Assert.Equal(1, PlayerPrefs.GetInt("characterForceToBuyIndex"));
		Assert.Equal(1, PlayerPrefs.GetInt("forceingCharacterUpgrade"));

		// playing the forced character counts as bought, and stays so
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Character, 1);
		TimeToUpgradeController.checkConditions();
		Assert.False(TimeToUpgradeController.shouldAppear());
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Cat, 0);
		TimeToUpgradeController.checkConditions();
		Assert.False(TimeToUpgradeController.shouldAppear());
		TimeToUpgradeController.savePrefs();
		Assert.Equal(-1, PlayerPrefs.GetInt("characterForceToBuyIndex"));
		Assert.Equal(0, PlayerPrefs.GetInt("forceingCharacterUpgrade"));

		// a level between the forced ones never shows it
		levels.activeLevelIndex = 1;
		// Level index 1 is not a forced level, so even 100000 gold offers nothing.
		TimeToUpgradeController.checkConditions(100000);
		Assert.False(TimeToUpgradeController.shouldAppear());

		// later levels need the gold, from the argument or else from prefs
		levels.activeLevelIndex = 2;
		PrefsKeysMain.setGold(20000);
		// A gold argument takes priority over prefs: 100 fails although prefs hold 20000; with no
		// argument the 20000 from prefs passes.
		TimeToUpgradeController.checkConditions(100);
		Assert.False(TimeToUpgradeController.shouldAppear());
		TimeToUpgradeController.checkConditions();
		Assert.True(TimeToUpgradeController.shouldAppear());
		// Unlike level 0, level 2 does not show the popup on start.
		Assert.False(TimeToUpgradeController.shouldAppearOnStart());
		TimeToUpgradeController.savePrefs();
		Assert.Equal(2, PlayerPrefs.GetInt("characterForceToBuyIndex"));
		PrefsKeysMain.setGold(100);
		// An argument of 15000 is enough, even though prefs now hold only 100.
		TimeToUpgradeController.checkConditions(15000);
		Assert.True(TimeToUpgradeController.shouldAppear());

		// a better character unlocked ends it
		MainCharacters.Instance.characters[2].prefsParams.unlocked = true;
		TimeToUpgradeController.checkConditions(15000);
		Assert.False(TimeToUpgradeController.shouldAppear());
	}

	[Fact]
	public void testLevelDataAndTestLoadingPrepareAndLoadTheLevel()
	{
		reset();
		testLevelData data = inactive<testLevelData>("TestData", out GameObject go);
		data.useTestData = true;
		data.selectedCat = 2;
		data.useTestLevelLoading = true;
		data.timeChallenge = true;
		data.thisLevelParams = new LevelParams(PrefsKeys.LevelType.Garden, 1, 0);
		// Waking applies the test data at once: cat 2, hat cleared to -1, ads initialized, level
		// index 1, time challenge on, and both the play count and the load count at 1.
		go.SetActive(true);

		Assert.Equal(2, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Cat, 0));
		Assert.Equal(-1, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat, 0));
		Assert.True(AdvancedAds.Instance.initialized);
		Assert.Equal(1, Levels.Instance.activeLevelIndex);
		Assert.True(GameState.Instance.timeChallenge);
		Assert.Equal(1, PlayerPrefs.GetInt("timeChallengeActive"));
		Assert.Equal(1, PrefsKeys.getLevelPrefs(data.thisLevelParams).timesPlayed);
		Assert.Equal(1, PrefsKeysMain.getLevelsLoaded());

		new GameObject("Loader").AddComponent<testLoading>();
		// testLoading waits: nothing is loaded at 2.9 s, and the level named from the params
		// (Garden, 1, 0) is loaded by 3.1 s.
		run(2.9f);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		run(0.2f);
		Assert.Equal("Garden_1_0", Application.loadedLevelName);

		reset();
		new GameObject("Loading").AddComponent<LoadingController>();
		GameObject panel = new GameObject("LoadingPanel");
		data = inactive<testLevelData>("TestData", out go);
		data.useTestData = true;
		data.selectedCat = 2;
		data.thisLevelParams = new LevelParams(PrefsKeys.LevelType.Garden, 2, 0);
		go.SetActive(true);
		// Here a LoadingController exists and test loading is off: the selected cat is not written
		// to prefs, the level is made active at index 2, and the loading panel is hidden.
		Assert.False(PlayerPrefs.HasKey("selectedStuff_0"));
		Assert.Equal(2, Levels.Instance.activeLevelIndex);
		Assert.True(Levels.Instance.isLevelActive);
		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void lastBannerAwakeTakesTheTapsToTheInHouseAds()
	{
		reset();
		new GameObject("Banner 1").AddComponent<InHouseAdBanner>();
		InHouseAdBanner second = new GameObject("Banner 2").AddComponent<InHouseAdBanner>();
		int taps = InHouseAdController.Instance.bannerTaps;

		// The static instance points to the banner that woke last; pressing it adds exactly one
		// tap to the controller.
		InHouseAdBanner.instance.bannerPressed();

		Assert.Same(second, InHouseAdBanner.instance);
		Assert.Equal(taps + 1, InHouseAdController.Instance.bannerTaps);
	}
}
