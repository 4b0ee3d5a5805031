/*
 * Builds the player's race car when the race scene starts, from the body, wheel and paint names
 * held by the vehicle creator module. Start runs one fixed sequence: body, wheel, paint and
 * specifications are looked up by name in the cars resources container, and the body prefab is
 * instantiated. Its garage component is read for wheel anchors, mesh renderer and parts parent and
 * then removed, four wheels are spawned onto the anchors, and a Vehicle component is added and
 * wired with axles, physics values, body references and audio sources. Each step reads fields the
 * step before it filled, so the order matters.
 */
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.GarageSystem.Components;
using Assets.Source.Vehicles.Base;
using Assets.Source.Vehicles.Components;
using Assets.Source.Vehicles.PlayerVehicle;
using Assets.Source.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.Game.Race
{
	public class PlayerCreator : MonoBehaviour, ISingleton
	{
		/// <summary>
		/// Set by singleton in Awake to the first instance; any later instance destroys its own
		/// game object.
		/// </summary>
		public static PlayerCreator instance;
		/// <summary>
		/// Assigned at the end of spawnPlayer, so it stays null until this object's Start has run.
		/// </summary>
		public BasePlayerCar playerVehicle;

		private GameObject playerVehicleObject;

		// target resource objects
		private GameObject playerCarBody;
		/// <summary>
		/// The wheel prefab that spawnWheels instantiates four times, once per anchor.
		/// </summary>
		private GameObject playerCarWheel;
		private Color playerCarPaintColor;
		/// <summary>
		/// Holds all-zero specifications when the body name has no matching slot; see
		/// createCarSpecs.
		/// </summary>
		private CarSpecifications playerCarSpecs;

		// varible containers
		private WheelsAnchors wheelsAnchors;
		private MeshRenderer playerCarMeshRenderer;
		private Transform partsParent;
		/// <summary>
		/// spawnWheels appends to this list in the order FL, FR, RL, RR and never clears it, so
		/// each call adds four entries.
		/// </summary>
		private List<Transform> wheelsTransforms = new List<Transform>();
		/// <summary>
		/// These four fields are set by spawnWheels and placed onto the front and rear axles by
		/// createPlayerVehicle, so they are null until spawnWheels has run.
		/// </summary>
		private WheelObject wheelObjFL;
		private WheelObject wheelObjFR;
		private WheelObject wheelObjRL;
		private WheelObject wheelObjRR;

		public void Awake()
		{
			singleton();
		}

		public void Start()
		{
			spawnPlayer();
		}

		private void spawnPlayer()
		{
			// createPlayerVehicleObject must run first, because it fills the anchors, wheel
			// prefab, specs, paint, renderer and parts parent that the next two calls read.
			playerVehicleObject = createPlayerVehicleObject(CarsResourcesContainer.instance.vehicleCreator);
			spawnWheels(wheelsAnchors, playerCarWheel, ref wheelsTransforms);
			playerVehicle = createPlayerVehicle(playerVehicleObject, wheelsTransforms);
		}

		/// <summary>
		/// Adds a Vehicle to the spawned body and fills its wheel, physics, body and audio
		/// settings. The Vehicle is returned as a BasePlayerCar, so by the implicit conversion it
		/// derives from that type.
		/// </summary>
		private BasePlayerCar createPlayerVehicle(GameObject playerVehicleObject, List<Transform> wheelsTransforms)
		{
			Vehicle vehicle = playerVehicleObject.AddComponent<Vehicle>();

			// insert Specs
			vehicle.initializeSpecifications(playerCarSpecs);

			// insert wheels axles
			Axle frontAxle = new Axle();
			Axle rearAxle = new Axle();
			frontAxle.axleType = Axle.AXLE.FRONT;
			rearAxle.axleType = Axle.AXLE.REAR;
			frontAxle.leftWheel = wheelObjFL;
			frontAxle.rightWheel = wheelObjFR;
			rearAxle.leftWheel = wheelObjRL;
			rearAxle.rightWheel = wheelObjRR;

			// The list gets room for two and is filled front first, so axles[0] is the front axle
			// and axles[1] the rear.
			vehicle.carWheels.axles = new List<Axle>(2);
			vehicle.carWheels.axles.Add(frontAxle);
			vehicle.carWheels.axles.Add(rearAxle);

			// SETUP vehicle body and proportions
			vehicle.carWheels.wheelTurnAngle = GameDataContainer.instance.wheelTurnAngle;
			// Mass and tilt amounts, like the turn angle above, come from the shared game data
			// container and not from the selected car's specifications.
			vehicle.carPhysics.vehicleMass = GameDataContainer.instance.vehicleMass;
			vehicle.carPhysics.forwardTiltAmount = GameDataContainer.instance.forwardTiltAmount;
			vehicle.carPhysics.sideTiltAmount = GameDataContainer.instance.sideTiltAmount;
			vehicle.carBody.vehicleBodyTransform = partsParent;
			vehicle.carBody.vehicleMesh = playerCarMeshRenderer;
			vehicle.carBody.paintColor = playerCarPaintColor;

			// Five separate AudioSource components are added to the same object, one per sound
			// role, so each sound can play independently of the others.
			vehicle.carAudio.engineSource = vehicle.gameObject.AddComponent<AudioSource>();
			vehicle.carAudio.skidSource = vehicle.gameObject.AddComponent<AudioSource>();
			vehicle.carAudio.gearBoxSource = vehicle.gameObject.AddComponent<AudioSource>();
			vehicle.carAudio.crashSoundSource = vehicle.gameObject.AddComponent<AudioSource>();
			vehicle.carAudio.hitSoundSource = vehicle.gameObject.AddComponent<AudioSource>();

			return vehicle;
		}

		/// <summary>
		/// Resolves all four selections first. It then instantiates the body at x 0, z 10 and the
		/// configured height offset, with no rotation.
		/// </summary>
		private GameObject createPlayerVehicleObject(VehicleCreatorModule creatorModule)
		{
			playerCarBody = createCarBody(creatorModule);
			playerCarWheel = createCarWheel(creatorModule);
			playerCarPaintColor = createCarPaint(creatorModule);
			playerCarSpecs = createCarSpecs(creatorModule);

			float yAxisOffset = GameDataContainer.instance.yAxisSpawnOffset;
			Vector3 spawnPosition = new Vector3(0, yAxisOffset, 10);
			Quaternion spawnRotation = Quaternion.identity;
			GameObject vehicleObj = Instantiate(playerCarBody, spawnPosition, spawnRotation);

			// The garage component's references are copied before it is removed, because the race
			// car keeps using the anchors, renderer and parts parent they point to.
			wheelsAnchors = vehicleObj.GetComponent<GarageCar>().wheelsAnchors;
			playerCarMeshRenderer = vehicleObj.GetComponent<GarageCar>().bodyMeshObject;
			partsParent = vehicleObj.GetComponent<GarageCar>().partsParentTransform;

			// remove unusable component
			if (vehicleObj.GetComponent<GarageCar>())
			{
				// Only the GarageCar component is removed; the body object and its children stay
				// in the scene.
				Destroy(vehicleObj.GetComponent<GarageCar>());
			}

			vehicleObj.name = "PlayerVehicle";
			return vehicleObj;
		}

		/// <summary>
		/// For each anchor, this instantiates the wheel prefab at the anchor's world position and
		/// rotation and gives it the anchor's local scale. It then parents the wheel to the anchor,
		/// strips GarageWheel and adds a WheelObject rooted at that anchor. Assigning parent keeps
		/// the world transform, so the scale set beforehand is the wheel's final world size.
		/// </summary>
		private void spawnWheels(WheelsAnchors wheelsAnchors, GameObject wheelPrefab, ref List<Transform> wheelsTransforms)
		{
			Vector3 spawnPosition = Vector3.zero;
			Vector3 spawnScale = Vector3.zero;
			Quaternion spawnRotation = Quaternion.identity;

			// FL
			spawnPosition = wheelsAnchors.anchorFL.position;
			spawnRotation = wheelsAnchors.anchorFL.rotation;
			spawnScale = wheelsAnchors.anchorFL.localScale;

			GameObject wheelObjectFL = GameObject.Instantiate(wheelPrefab, spawnPosition, spawnRotation);
			wheelObjectFL.name = "WheelFL";
			wheelObjectFL.transform.localScale = spawnScale;
			wheelObjectFL.transform.parent = wheelsAnchors.anchorFL;

			// remove unusable component
			if (wheelObjectFL.gameObject.GetComponent<GarageWheel>())
			{
				Destroy(wheelObjectFL.gameObject.GetComponent<GarageWheel>());
			}

			wheelObjFL = wheelObjectFL.gameObject.AddComponent<WheelObject>();
			// Left-side wheels (FL here and RL below) get inverseSpinDirection set, while
			// right-side wheels keep the component's default.
			wheelObjFL.inverseSpinDirection = true;
			wheelObjFL.setRootTransform(wheelsAnchors.anchorFL);
			wheelsTransforms.Add(wheelObjectFL.transform);

			// FR
			spawnPosition = wheelsAnchors.anchorFR.position;
			spawnRotation = wheelsAnchors.anchorFR.rotation;
			spawnScale = wheelsAnchors.anchorFR.localScale;

			GameObject wheelObjectFR = GameObject.Instantiate(wheelPrefab, spawnPosition, spawnRotation);
			wheelObjectFR.name = "WheelFR";
			wheelObjectFR.transform.localScale = spawnScale;
			wheelObjectFR.transform.parent = wheelsAnchors.anchorFR;

			// remove unusable component
			if (wheelObjectFR.gameObject.GetComponent<GarageWheel>())
			{
				Destroy(wheelObjectFR.gameObject.GetComponent<GarageWheel>());
			}

			wheelObjFR = wheelObjectFR.gameObject.AddComponent<WheelObject>();
			wheelObjFR.setRootTransform(wheelsAnchors.anchorFR);
			wheelsTransforms.Add(wheelObjectFR.transform);

			// RL
			spawnPosition = wheelsAnchors.anchorRL.position;
			spawnRotation = wheelsAnchors.anchorRL.rotation;
			spawnScale = wheelsAnchors.anchorRL.localScale;

			GameObject wheelObjectRL = GameObject.Instantiate(wheelPrefab, spawnPosition, spawnRotation);
			wheelObjectRL.name = "WheelRL";
			wheelObjectRL.transform.localScale = spawnScale;
			wheelObjectRL.transform.parent = wheelsAnchors.anchorRL;

			// remove unusable component
			if (wheelObjectRL.gameObject.GetComponent<GarageWheel>())
			{
				Destroy(wheelObjectRL.gameObject.GetComponent<GarageWheel>());
			}

			wheelObjRL = wheelObjectRL.gameObject.AddComponent<WheelObject>();
			wheelObjRL.inverseSpinDirection = true;
			wheelObjRL.setRootTransform(wheelsAnchors.anchorRL);
			wheelsTransforms.Add(wheelObjectRL.transform);

			// RR
			spawnPosition = wheelsAnchors.anchorRR.position;
			spawnRotation = wheelsAnchors.anchorRR.rotation;
			spawnScale = wheelsAnchors.anchorRR.localScale;

			GameObject wheelObjectRR = GameObject.Instantiate(wheelPrefab, spawnPosition, spawnRotation);
			wheelObjectRR.name = "WheelRR";
			wheelObjectRR.transform.localScale = spawnScale;
			wheelObjectRR.transform.parent = wheelsAnchors.anchorRR;

			// remove unusable component
			if (wheelObjectRR.gameObject.GetComponent<GarageWheel>())
			{
				Destroy(wheelObjectRR.gameObject.GetComponent<GarageWheel>());
			}

			wheelObjRR = wheelObjectRR.gameObject.AddComponent<WheelObject>();
			wheelObjRR.setRootTransform(wheelsAnchors.anchorRR);
			wheelsTransforms.Add(wheelObjectRR.transform);
		}

		#region Unpack data

		/// <summary>
		/// Searches the car slots in order and returns the first garage prefab whose name equals
		/// the body resource name. If none matches, it logs an error and returns null.
		/// </summary>
		private GameObject createCarBody(VehicleCreatorModule creatorModule)
		{
			string resourceName = creatorModule.bodyResourceName;

			for (ushort i = 0; i < CarsResourcesContainer.instance.carsDataSlots.Length; i++)
			{
				if (CarsResourcesContainer.instance.carsDataSlots[i].carObject.garageCarPrefab.name == resourceName)
				{
					return CarsResourcesContainer.instance.carsDataSlots[i].carObject.garageCarPrefab.gameObject;
				}
			}

			Debug.LogError("Target car body object is not present in resources");
			return null;
		}

		/// <summary>
		/// Same first-match name search over the wheel slots; on a miss it logs and returns null.
		/// </summary>
		private GameObject createCarWheel(VehicleCreatorModule creatorModule)
		{
			string resourceName = creatorModule.wheelResourceName;

			for (ushort i = 0; i < CarsResourcesContainer.instance.wheelsDataSlots.Length; i++)
			{
				if (CarsResourcesContainer.instance.wheelsDataSlots[i].wheelObject.garageWheelPrefab.name == resourceName)
				{
					return CarsResourcesContainer.instance.wheelsDataSlots[i].wheelObject.garageWheelPrefab.gameObject;
				}
			}

			Debug.LogError("Target wheel object is not present in resources");
			return null;
		}

		/// <summary>
		/// Matches on the paint prefab's name but returns the slot's stored colour; a missing name
		/// logs an error and gives black.
		/// </summary>
		private Color createCarPaint(VehicleCreatorModule creatorModule)
		{
			string resourceName = creatorModule.paintResourceName;

			for (ushort i = 0; i < CarsResourcesContainer.instance.paintDataSlots.Length; i++)
			{
				if (CarsResourcesContainer.instance.paintDataSlots[i].paintObject.garagePaintPrefab.name == resourceName)
				{
					return CarsResourcesContainer.instance.paintDataSlots[i].paintObject.garagePaintColor;
				}
			}

			Debug.LogError("Target paint object is not present in resources");
			return Color.black;
		}

		/// <summary>
		/// Matches on the body resource name, so the specifications always come from the same slot
		/// as the body chosen by createCarBody. A miss returns specifications with every number
		/// zero and the flag false.
		/// </summary>
		private CarSpecifications createCarSpecs(VehicleCreatorModule creatorModule)
		{
			string resourceName = creatorModule.bodyResourceName;

			for (ushort i = 0; i < CarsResourcesContainer.instance.carsDataSlots.Length; i++)
			{
				if (CarsResourcesContainer.instance.carsDataSlots[i].carObject.garageCarPrefab.name == resourceName)
				{
					return CarsResourcesContainer.instance.carsDataSlots[i].carSpecs;
				}
			}

			Debug.LogError("Target car specs object is not present in resources");
			return new CarSpecifications(0, 0, 0, 0, 0, 0, 0, 0, 0, false, 0);
		}

		#endregion

		/// <summary>
		/// Keeps the first instance in the static field. Any later one destroys its whole game
		/// object at once, so its Start and spawnPlayer never run.
		/// </summary>
		public void singleton()
		{
			if (instance == null)
			{
				instance = this;
			}

			else
			{
				DestroyImmediate(this.gameObject);
			}
		}
	}
}
