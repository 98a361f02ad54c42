/*
 * Builds the objects of a level in code when the host loads one: Register hooks Build into
 * Application.levelBuilder. Build always makes the car and the walking player first and keeps them
 * in the static fields. BuildDriving (level 0) or BuildEject (any other number) then runs and
 * wires its scripts to those same objects through their public fields. Make names every object and
 * places it in world coordinates.
 */
using UnityEngine;

// Builds the levels that the scene files would hold, wired as the scenes would wire them; the art is placeholders.
public static class Level
{
	/// <summary>
	/// These fields are shared by BuildCar, BuildPlayer and the two scene builders, and each Build
	/// overwrites them with the new level's objects.
	/// </summary>
	static GameObject car, carCam, steeringWheel, player, playerCam;
	static GameObject[] wheels;

	public static void Register()
	{
		// Program.Main calls this before Application.LoadLevel.
		Application.levelBuilder = Build;
	}

	static void Build( int level )
	{
		// The car and the player come first because both scene builders read the fields these two
		// calls set.
		BuildCar();
		BuildPlayer();
		if ( level == 0 )
			BuildDriving();
		else
			BuildEject();
	}

	static GameObject Make( string name, float x, float y, float z, Transform parent = null )
	{
		// The parent is set before the position, and the parent setter keeps the world pose, so x,
		// y and z are world coordinates even for children: a wheel made at (0.8, 0.35, 1.4) lands
		// there whatever the car's pose.
		GameObject gameObject = new GameObject( name );
		gameObject.transform.parent = parent;
		gameObject.transform.position = new Vector3( x, y, z );
		return gameObject;
	}

	// An object with a mesh and a box collider.
	static GameObject Solid( string name, float x, float z, bool isTrigger )
	{
		// y is always 0. Physics.Contact reports any contact in which either collider is a trigger
		// as OnTriggerEnter/Exit, and other contacts as collisions.
		GameObject gameObject = Make( name, x, 0, z );
		gameObject.AddComponent<Renderer>();
		gameObject.AddComponent<BoxCollider>().isTrigger = isTrigger;
		return gameObject;
	}

	static GUIText Text( string name, string text )
	{
		// Program.ScreenShows prints this text while the GUIText is enabled and its object is
		// active.
		GUIText guiText = Make( name, 0, 0, 0 ).AddComponent<GUIText>();
		guiText.text = text;
		return guiText;
	}

	static void BuildCar()
	{
		car = Make( "Car", 0, 0, 0 );
		car.tag = "Car";
		// Physics.Contact reads this box as the car's collider. The mass of 1500 divides forces
		// added with ForceMode.Force or Impulse.
		car.AddComponent<Rigidbody>().mass = 1500;
		car.AddComponent<BoxCollider>().size = new Vector3( 2, 1.5f, 4.5f );
		Car engine = car.AddComponent<Car>();
		engine.uiSpeed = Text( "Speed", "" );
		engine.uiMotorRpm = Text( "Rpm", "" );
		car.AddComponent<RestartWhenStuck>().startPosition = Make( "CarStart", 0, 0, 0 ).transform;
		string[] names = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
		wheels = new GameObject[ 4 ];
		for ( int i = 0; i < 4; i++ )
		{
			// Even indices go on the left (x = -0.8) and the first two at the front (z = 1.4). For
			// example, i = 3 gives WheelRR at (0.8, 0.35, -1.4).
			float x = i % 2 == 0 ? -0.8f : 0.8f, z = i < 2 ? 1.4f : -1.4f;
			wheels[ i ] = Make( names[ i ], x, 0.35f, z, car.transform );
			Wheel wheel = wheels[ i ].AddComponent<Wheel>();
			// The front wheels steer, and the rear wheels drive and take the handbrake.
			wheel.steerable = wheel.frontWheel = i < 2;
			wheel.motorised = wheel.affectedByHandbrake = i >= 2;
			// The mesh is a child of the wheel object at the wheel's own position.
			wheel.graphicalWheel = Make( names[ i ] + "Mesh", x, 0.35f, z, wheels[ i ].transform ).transform;
			// This method does not add the WheelCollider read here. isGrounded starts true because
			// GetGroundHit in the physics stub only returns this flag.
			wheels[ i ].GetComponent<WheelCollider>().isGrounded = true;
		}
		steeringWheel = Make( "SteeringWheel", -0.4f, 0.9f, 0.5f, car.transform );
		steeringWheel.AddComponent<SteeringWheel>();
		carCam = Make( "CarCam", 0, 2.5f, -6, car.transform );
		// With this tag, Camera.main returns this camera while it renders.
		carCam.tag = "MainCamera";
		carCam.AddComponent<Camera>();
	}

	static void BuildPlayer()
	{
		player = Make( "Player", 0, 0, -20 );
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		player.AddComponent<FPSWalker>();
		player.AddComponent<MouseLook>();
		playerCam = Make( "PlayerCam", 0, 1.6f, -20, player.transform );
		playerCam.AddComponent<Camera>();
		playerCam.AddComponent<MouseLook>();
	}

	static GameObject Emu( string name, float x, float z )
	{
		GameObject emu = Make( name, x, 0, z );
		// The Animation sits on a Mesh child. Indexing a new clip name creates its state, so these
		// lines both make the four clips and give them their lengths.
		Animation animation = Make( name + "Mesh", x, 0, z, emu.transform ).AddComponent<Animation>();
		animation[ "Run" ].length = 0.5f;
		animation[ "Walk" ].length = 1;
		animation[ "CautiousWalk" ].length = 1;
		animation[ "Stretch" ].length = 1;
		return emu;
	}

	static GameObject Lod( string name, float z )
	{
		GameObject lod = Make( name, 0, 0, z );
		Make( name + "Mesh", 0, 0, z, lod.transform ).AddComponent<Renderer>();
		return lod;
	}

	static void BuildDriving()
	{
		// The boundary's renderer is hidden and handed to Ringcollider on the player.
		GameObject boundary = Solid( "Boundary", 0, 300, false );
		Renderer boundaryMesh = boundary.GetComponent<Renderer>();
		boundaryMesh.enabled = false;
		player.AddComponent<Ringcollider>().Boundary = boundaryMesh;
		// The driving level starts in the car: the walker and its camera child are inactive, which
		// matches vehicleActive = true below.
		player.SetActiveRecursively( false );

		// The manager gets both sides of the switch: the walker and its camera, the car and its
		// camera, and the four wheels in BuildCar's order (FL, FR, RL, RR), with the steering
		// wheel as the fifth.
		GARROVIAVehicleManager manager = Make( "VehicleManager", 0, 0, 0 ).AddComponent<GARROVIAVehicleManager>();
		manager.vehicleActive = true;
		manager.fpsWalker = player;
		manager.playerCam = playerCam;
		manager.vehicle = car;
		manager.vehicleCam = carCam;
		manager.vehiclew1 = wheels[ 0 ];
		manager.vehiclew2 = wheels[ 1 ];
		manager.vehiclew3 = wheels[ 2 ];
		manager.vehiclew4 = wheels[ 3 ];
		manager.vehiclew5 = steeringWheel;

		Emu( "BlueyPREFAB", 30, 60 ).AddComponent<EmuAnimations>();
		// Only the AI emu gets the manager, the player and the car to watch.
		EmuAI emu = Emu( "BlueyAIPREFAB", -30, 150 ).AddComponent<EmuAI>();
		emu.Car = manager;
		emu.PlayerThreat = player.transform;
		emu.CarThreat = car.transform;

		Solid( "TurnaroundTrigger", 30, 80, true ).AddComponent<BluesTurnaroundTriggers>();
		Solid( "Fence", 0, 250, false ).AddComponent<OutBackFence>();

		// Three detail levels of the town share z = 100, and only the medium one starts active.
		// HiResZone at z = 100 gets the high and medium objects, and LodZone at z = 60 gets the
		// medium and low ones.
		GameObject lod = Lod( "TownHiRes", 100 ), lod1 = Lod( "TownMediumRes", 100 ), lod2 = Lod( "TownLoRes", 100 );
		lod.SetActiveRecursively( false );
		lod2.SetActiveRecursively( false );
		_TriggerZone1 hiResZone = Solid( "HiResZone", 0, 100, true ).AddComponent<_TriggerZone1>();
		hiResZone.LOD = lod;
		hiResZone.LOD1 = lod1;
		_TriggerZone2 lodZone = Solid( "LodZone", 0, 60, true ).AddComponent<_TriggerZone2>();
		lodZone.LOD1 = lod1;
		lodZone.LOD2 = lod2;

		// In the cutscene chain, CutsceneManager points to the countdown text, whose
		// CutsceneCameraManager points to this camera. Both the camera and the countdown start
		// inactive.
		GameObject cutsceneCamera = Make( "CutsceneCamera", 0, 20, -30 );
		cutsceneCamera.AddComponent<Camera>();
		cutsceneCamera.AddComponent<CutsceneCamera2>().Bladespeed = new Vector3( 0, 20, 0 );
		cutsceneCamera.active = false;
		GameObject countdown = Make( "CountdownToCutscene", 0, 20, -30 );
		countdown.AddComponent<GUIText>().text = "Cutscene in 5 s";
		countdown.AddComponent<CutsceneCameraManager>().CutsceneCamera = cutsceneCamera.transform;
		countdown.active = false;
		Make( "CutsceneManager", 0, 20, -30 ).AddComponent<CutsceneManager>().CountdownToCutscene = countdown.transform;

		Make( "Blades", 50, 10, 50 ).AddComponent<heloblades2>().Bladespeed = new Vector3( 0, 720, 0 );
		Make( "TumblingProp", -50, 5, 50 ).AddComponent<DavidsLocalStuff>();
		GameObject shaken = Make( "ShakenSign", 10, 2, 10 );
		shaken.AddComponent<NoiseMove>();
		shaken.AddComponent<NoiseRotation>();

		GUISkin skin = new GUISkin();
		Make( "Menu", 0, 0, 0 ).AddComponent<themenus>().mySkin = skin;
		thelogos logos = Make( "Logos", 0, 0, 0 ).AddComponent<thelogos>();
		logos.waspTexture = new Texture2D( 80, 80 );
		logos.GARROVIATexture = new Texture2D( 104, 80 );
		logos.mySkin = skin;

		// This method does not add the Camera read on FlyCam, and that camera starts disabled. The
		// waypoints are 40 apart in x and 20 in z, each turned 45° more in yaw: i = 2 gives (80,
		// 30, -10) at yaw 90.
		GameObject flyCam = Make( "FlyCam", 0, 30, -50 );
		MoveCamera moveCamera = flyCam.AddComponent<MoveCamera>();
		flyCam.GetComponent<Camera>().enabled = false;
		moveCamera.waypoints = new CameraWaypoint[ 3 ];
		for ( int i = 0; i < 3; i++ )
		{
			GameObject waypoint = Make( "Waypoint" + i, i * 40, 30, -50 + i * 20 );
			waypoint.transform.rotation = Quaternion.Euler( 10, i * 45, 0 );
			moveCamera.waypoints[ i ] = waypoint.AddComponent<CameraWaypoint>();
			moveCamera.waypoints[ i ].time = 2;
		}

		CameraUpdater2 cameraSwitch = Make( "CameraSwitch", 0, 0, 0 ).AddComponent<CameraUpdater2>();
		cameraSwitch.camera0 = carCam.GetComponent<Camera>();
		cameraSwitch.camera1 = flyCam.GetComponent<Camera>();
	}

	// The walker stands beside the car with its camera, looks and controls off until O.
	static void BuildEject()
	{
		// x = 4 puts the walker on the entry zone made below at (4, 0, 0).
		player.transform.position = new Vector3( 4, 0, 0 );
		playerCam.GetComponent<Camera>().enabled = false;
		player.GetComponent<MouseLook>().enabled = false;
		playerCam.GetComponent<MouseLook>().enabled = false;
		player.GetComponent<CharacterController>().enabled = false;
		player.GetComponent<FPSWalker>().enabled = false;

		GUIText instructions = Text( "Instructions", "Instructions" );
		GUIText ejectInstructions = Text( "EjectInstructions", "Eject instructions" );
		// Both texts start hidden, and ScreenShows skips them until a script makes them active
		// again.
		instructions.active = false;
		ejectInstructions.active = false;
		Car engine = car.GetComponent<Car>();

		// The entry zone is a trigger at the walker's spot and starts inactive.
		GameObject entryZone = Solid( "EntryZone", 4, 0, true );
		aj zone = entryZone.AddComponent<aj>();
		Eject eject = Make( "Eject", 0, 0, 0 ).AddComponent<Eject>();
		// The zone and Eject point at each other: zone.Eject holds the Eject object, and
		// eject.TriggerZone holds this zone. The player object fills both FPSController and
		// FPSMouselook here.
		zone.FPSController = player;
		zone.FPSMouselook = player;
		zone.FPSMouselookCam = playerCam;
		zone.Engine = engine;
		zone.Eject = eject.gameObject;
		zone.Car = car;
		zone.CarCam = carCam.GetComponent<Camera>();
		zone.instructions = instructions;
		zone.Ejectinstructions = ejectInstructions;
		entryZone.active = false;

		eject.FPWalker = player;
		// Eject's FPSController gets the FPSWalker script, while aj's field of the same name gets
		// the player object.
		eject.FPSController = player.GetComponent<FPSWalker>();
		eject.FPSMouselook = player;
		eject.FPSMouselookCam = playerCam;
		eject.Player = player;
		eject.Car = car;
		eject.CarCam = carCam;
		eject.TriggerZone = entryZone;
		eject.Engine = engine;
		eject.Ejectinstructions = ejectInstructions;
	}
}
