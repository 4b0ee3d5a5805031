/*
 * Moves one opponent car along the scrolling road, sets its speed from raycast obstacle checks,
 * and reacts to trigger contacts. While the race runs, Update moves the car by the tile speed
 * minus its own raw speed (plus, for cars driving back). It then eases that speed down while
 * braking or back up toward the starting value, switches the brake lights and samples the player's
 * speed. Every second frame, rays ahead and behind set the obstacle flags that the next speed
 * update reads. On contact, the speed gap picks a static accident or hit event, and a hit car
 * blinks before TrafficMaster takes it back.
 */
using Assets.Source.DataControl.Components;
using Assets.Source.DataControl.GameData;
using Assets.Source.Game.Components;
using Assets.Source.Game.Components.Base;
using Assets.Source.Game.Race;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Base;
using Assets.Source.Vehicles.Components;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TrafficRacerUtility;
using UnityEngine;

namespace Assets.Source.Vehicles.TrafficCars
{
    /// <summary>
    /// Both components are needed because initializeTrafficCar makes the box collider a trigger and
    /// sets up the rigidbody, and Unity only sends trigger messages when a rigidbody is involved.
    /// </summary>
    [RequireComponent(typeof(BoxCollider))]
    [RequireComponent(typeof(Rigidbody))]
    public class TrafficCar : CustomMono
    {
        /// <summary>
        /// These static events are shared by every traffic car, so listeners learn that some car
        /// was hit, not which one; onAccident is raised instead when the speed gap is too large or
        /// the car drives back.
        /// </summary>
        public static event onTrafficCar onHit;
        public static event onTrafficCar onAccident;


        [Header("Wheels")]
        public List<WheelObject> wheels = new List<WheelObject>();
        [Header("Mesh components")]
        public GameObject meshesRootObject;


        [Header("Systems")]
        public GameObject overtakeModule;
        public GameObject carBrakeLights;
        public GameObject carLeftTurnLight;
        public GameObject carRightTurnLight;


        [Header("Parameters")]
        public float drivingSpeed = 60.0f;

        /// <summary>
        /// This is the length of each obstacle ray and the maximum hit distance passed to
        /// Physics.Raycast.
        /// </summary>
        public float frontBackRaysDistance = 12.5f;
        /// <summary>
        /// Both rates are raw-speed units per second: at 60 frames per second, braking 30 takes off
        /// about 0.5 per frame and accel 5 adds about 0.083, so recovery is six times slower than
        /// braking.
        /// </summary>
        public float brakingIntensity = 30.0f;
        public float accelIntensity = 5.0f;

        /// <summary>
        /// When set, the starting raw speed is scaled once by a random factor from 0.9 to 1.1.
        /// </summary>
        public bool isDrivingSpeedRandom = false;
        /// <summary>
        /// When false, a back-driving car adds only half its raw speed to the tile speed.
        /// </summary>
        public bool useSameSpeedForBackDrive = false;

        /// <summary>
        /// This becomes false after a light hit or after touching another traffic car, which stops
        /// obstacle detection and brake-light updates and keeps the car braking.
        /// </summary>
        [ShowOnly] public bool isCarAlive = true;
        private BasePlayerCar playerCarReference;

        private bool _isBraking;
        private bool _isObstacleInFront;
        private bool _isObstacleBehind;

        private float _currentRawDrivingSpeed;
        private float _movingPosValue;
        private float _tileMoveSpeed;
        /// <summary>
        /// This holds the raw starting speed after any random factor; acceleration stops once the
        /// speed is above it.
        /// </summary>
        private float _initialRawDrivingSpeed;

        /// <summary>
        /// setSpawnReference sets this; it flips the movement sign, the rotation, the ray
        /// directions and the choice of spawn points.
        /// </summary>
        public bool _isDrivingBack = false;

        private Vector3 _backDriveRotationDir = Vector2.zero;

        private Vector3 _translationDirection = Vector3.zero;

        private Ray _ray;
        private Vector3 _rayOrigin = Vector3.zero;
        private Vector3 _rayFrontDirection = Vector3.zero;
        private Vector3 _rayBackDirection = Vector3.zero;

        /// <summary>
        /// This counts down once per alive frame and obstacle detection runs when it reaches zero,
        /// so with a maximum of 2 the rays are cast every second frame.
        /// </summary>
        private ushort _counter;
        private ushort _counterMax = 2;

        /// <summary>
        /// This holds the player's raw speed on the same scale as drivingSpeed, so
        /// handlePlayerCollision can subtract the two.
        /// </summary>
        private float _playerSpeed;

        /// <summary>
        /// isSurroundingClearCheck fills this with the colliders found by its overlap sphere.
        /// </summary>
        private Collider[] inRange;


        /// <summary>
        /// Only this class can set the value; Update passes the backing field by ref because a
        /// property cannot be passed by ref.
        /// </summary>
        public float CurrentRawDrivingSpeed
        {
            get
            {
                return _currentRawDrivingSpeed;
            }
            private set
            {
                _currentRawDrivingSpeed = value;
            }
        }

        /// <summary>
        /// Start relies on cTransform, cBoxCollider and cRigidBody, so the base setup runs here,
        /// because Unity calls Awake before Start.
        /// </summary>
        public void Awake()
        {
            this.initializeCustomMono();
        }

        public void Start()
        {
            this.initializeReferences();
            this.initializeTrafficCar();
        }

        /// <summary>
        /// The order matters: motion uses last frame's speed, the speed update reads the obstacle
        /// flags from the latest detection, and new flags are only set at the end.
        /// </summary>
        public void Update()
        {
            if (RaceMaster.instance.IsGameOn)
            {
                this.spinWheels();
                this.updateStraightMotion();

                this.updateCurrentRawDrivingSpeed(ref _currentRawDrivingSpeed);

                this.updateCarLights();
                this.updateSideValues();
                this.limitedUpdate();
            }
        }

        /// <summary>
        /// The car's collider is a trigger, so contacts arrive here, from any collider, not only
        /// the player.
        /// </summary>
        public void OnTriggerEnter(Collider other)
        {
            this.handlePlayerCollision(other);
        }

        public void OnDrawGizmos()
        {

        }

        /// <summary>
        /// This reads the direction from the spawn point's BaseSpawnPoint child object; a BACK
        /// spawn makes the car drive toward negative z with its rotation turned 180 degrees.
        /// </summary>
        public void setSpawnReference(Transform spawnPoint)
        {
            _isDrivingBack = spawnPoint.GetComponent<BaseSpawnPoint>().childObject.direction == BaseSpawnPoint.DIRECTION.BACK;
        }

        #region PRIVATE METHODS

        /// <summary>
        /// These checks only log, and initializeTrafficCar still runs afterwards and calls
        /// SetActive on these same objects.
        /// </summary>
        private void initializeReferences()
        {
            if (carBrakeLights == null)
            {
                Debug.LogError("Car lights array is null");
            }
            if (carLeftTurnLight == null || carRightTurnLight == null)
            {
                Debug.LogError("Car turn lights are null");
            }
        }

        private void initializeTrafficCar()
        {
            // setSystems(true) also turns on both turn lights, which is why they are switched off
            // again a few lines below.
            this.setSystems(true);
            playerCarReference = RaceMaster.instance.playerCarReference;

            CurrentRawDrivingSpeed = this.drivingSpeed / GameDataContainer.instance.rawToRealSpeedMultiplier;

            if (isDrivingSpeedRandom)
            {
                CurrentRawDrivingSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
            }

            // The value is stored after the random factor, so the car recovers toward its own
            // randomized speed and not the inspector value.
            _initialRawDrivingSpeed = CurrentRawDrivingSpeed;

            carLeftTurnLight.SetActive(false);
            carRightTurnLight.SetActive(false);

            // The ray directions are captured once from the spawn-time facing; for back-driving
            // cars detectObstacles negates them instead of reading the rotated transform.
            _rayOrigin = cTransform.position;
            _rayFrontDirection = cTransform.forward;
            _rayBackDirection = -_rayFrontDirection;
            _backDriveRotationDir = new Vector3(0.0f, 180.0f, 0.0f);

            // Movement is done by Translate, so the rigidbody gets no gravity and its rotation and
            // height are frozen; it is kept for trigger detection.
            cBoxCollider.isTrigger = true;
            cRigidBody.useGravity = false;
            cRigidBody.constraints = RigidbodyConstraints.FreezeRotation |
                                     RigidbodyConstraints.FreezePositionY;
            _counter = _counterMax;
        }

        /// <summary>
        /// For example, with tiles at 20 and raw speed 15, a forward car moves 5 units per second
        /// toward negative z, and at raw 25 it moves 5 toward positive z. A back-driving car at raw
        /// 15 moves at 35, or at 27.5 with the half-speed option.
        /// </summary>
        private void updateStraightMotion()
        {
            if (!_isDrivingBack)
            {
                _tileMoveSpeed = GameDataContainer.instance.tilesMoveSpeed;
                _movingPosValue = _tileMoveSpeed - CurrentRawDrivingSpeed;

                _translationDirection.x = 0.0f;
                _translationDirection.y = 0.0f;
                _translationDirection.z = -_movingPosValue * Time.deltaTime;
                cTransform.Translate(_translationDirection, Space.World);

                this.drivingSpeed = _currentRawDrivingSpeed * GameDataContainer.instance.rawToRealSpeedMultiplier;
                // The rotation is forced every frame, to zero for forward cars and to a yaw of 180
                // degrees for back-driving ones.
                cTransform.rotation = Quaternion.Euler(Vector3.zero);
            }
            else
            {
                _tileMoveSpeed = GameDataContainer.instance.tilesMoveSpeed;
                _movingPosValue = useSameSpeedForBackDrive ? 
                                  _tileMoveSpeed + CurrentRawDrivingSpeed : 
                                  _tileMoveSpeed + (CurrentRawDrivingSpeed / 2.0f);

                _translationDirection.x = 0.0f;
                _translationDirection.y = 0.0f;
                _translationDirection.z = -_movingPosValue * Time.deltaTime;
                cTransform.Translate(_translationDirection, Space.World);

                this.drivingSpeed = _currentRawDrivingSpeed * GameDataContainer.instance.rawToRealSpeedMultiplier;
                cTransform.rotation = Quaternion.Euler(_backDriveRotationDir);
            }
        }

        private void limitedUpdate()
        {
            if (this.isCarAlive)
            {
                _counter--;

                // The counter is a ushort, so it is reset here before it can go below zero and
                // wrap around.
                if (_counter <= 0)
                {
                    this.detectObstacles();

                    _counter = _counterMax;
                }
            }
        }

        private void spinWheels()
        {
            this.wheels.ForEach((wo) =>
            {
                wo.spinWheel(_currentRawDrivingSpeed);
            });
        }

        /// <summary>
        /// Later checks override earlier ones. With obstacles both ahead and behind and a speed of
        /// 10 below a start of 15, the first check sets braking and the second clears it, so the
        /// car speeds up. One step can take the value a little below zero or above the start speed.
        /// </summary>
        private void updateCurrentRawDrivingSpeed(ref float value)
        {
            if (_isObstacleInFront || !isCarAlive)
            {
                this._isBraking = true;
            }
            if (_isObstacleBehind && value <= _initialRawDrivingSpeed)
            {
                this._isBraking = false;
            }
            if (!_isObstacleInFront && !_isObstacleBehind && this.isCarAlive)
            {
                this._isBraking = false;
            }
            if (_isBraking && value > 0.0f)
            {
                value -= Time.deltaTime * brakingIntensity;
            }
            if (!_isBraking && value <= _initialRawDrivingSpeed)
            {
                value += Time.deltaTime * accelIntensity;
            }
        }

        /// <summary>
        /// Once the car is dead, the brake lights are left to blinkCar; the activeSelf checks avoid
        /// calling SetActive again every frame.
        /// </summary>
        private void updateCarLights()
        {
            if (this.isCarAlive)
            {
                if (_isBraking)
                {
                    if (!carBrakeLights.activeSelf)
                    {
                        carBrakeLights.SetActive(true);
                    }
                }
                else
                {
                    if (carBrakeLights.activeSelf)
                    {
                        carBrakeLights.SetActive(false);
                    }
                }
            }
        }

        private void updateSideValues()
        {
            _playerSpeed = playerCarReference.RawDrivingSpeed * GameDataContainer.instance.rawToRealSpeedMultiplier;
        }

        private void detectObstacles()
        {
            RaycastHit _hit;
            // The origin is raised one unit above the car's pivot.
            _rayOrigin = new Vector3(this.cTransform.position.x, this.cTransform.position.y + 1, this.cTransform.position.z);

            if (!_isDrivingBack)
            {
                // Unity normalizes a Ray's direction, so multiplying it here does not change its
                // length; the Raycast distance argument limits the reach.
                this._ray = new Ray(_rayOrigin, (_rayFrontDirection * (frontBackRaysDistance)));
                // COLLISION_LAYER_MASK covers only the player and traffic layers, so only those
                // block the ray.
                if (Physics.Raycast(_ray, out _hit, (this.frontBackRaysDistance), (Constants.COLLISION_LAYER_MASK)))
                {
                    this._isObstacleInFront = true;
                    Debug.DrawRay(this._ray.origin, (this._ray.direction * (this.frontBackRaysDistance)), Color.red);
                }
                else
                {
                    this._isObstacleInFront = false;
                }

                this._ray = new Ray(_rayOrigin, (_rayBackDirection * (frontBackRaysDistance)));
                if (Physics.Raycast(_ray, out _hit, (this.frontBackRaysDistance), (Constants.COLLISION_LAYER_MASK)))
                {
                    this._isObstacleBehind = true;
                    Debug.DrawRay(this._ray.origin, (this._ray.direction * (this.frontBackRaysDistance)), Color.red);
                }
                else
                {
                    this._isObstacleBehind = false;
                }
                // These draw calls only show in the editor's Scene view.
                Debug.DrawRay(this._ray.origin, (this._rayFrontDirection * (this.frontBackRaysDistance)), Color.green);
                Debug.DrawRay(this._ray.origin, (this._rayBackDirection * (this.frontBackRaysDistance)), Color.yellow);
            }
            else
            {
                // Both rays are reversed so that front means the back-driving car's direction of
                // travel.
                this._ray = new Ray(this._rayOrigin, (this._rayFrontDirection * (this.frontBackRaysDistance) * -1.0f));
                if (Physics.Raycast(this._ray, out _hit, (this.frontBackRaysDistance), (Constants.COLLISION_LAYER_MASK)))
                {
                    this._isObstacleInFront = true;
                    Debug.DrawRay(this._ray.origin, (this._ray.direction * (this.frontBackRaysDistance)), Color.red);
                }
                else
                {
                    this._isObstacleInFront = false;
                }

                this._ray = new Ray(this._rayOrigin, (this._rayBackDirection * (this.frontBackRaysDistance) * -1.0f));
                if (Physics.Raycast(this._ray, out _hit, (this.frontBackRaysDistance), (Constants.COLLISION_LAYER_MASK)))
                {
                    this._isObstacleBehind = true;
                    Debug.DrawRay(this._ray.origin, (this._ray.direction * (this.frontBackRaysDistance)), Color.red);
                }
                else
                {
                    this._isObstacleBehind = false;
                }
                Debug.DrawRay(this._ray.origin, (this._rayFrontDirection * (this.frontBackRaysDistance) * -1.0f), Color.green);
                Debug.DrawRay(this._ray.origin, (this._rayBackDirection * (this.frontBackRaysDistance) * -1.0f), Color.yellow);
            }
        }

        /// <summary>
        /// This keeps only the spawn points that match the car's direction and moves one step from
        /// the last one, away from the ends or randomly. With three points and the last at index 2,
        /// it returns index 1 and sets direction to -1. It also updates lastSpawnPoint through ref.
        /// </summary>
        private Transform getNextGuideTransform(List<Transform> trafficSpawnPoints, ref Transform lastSpawnPoint, ref int direction)
        {
            List<Transform> permittedSpawnPoints = new List<Transform>();

            if (!_isDrivingBack)
            {
                trafficSpawnPoints.ForEach((tsp) =>
                {
                    if (tsp.GetComponent<ForwardSpawnPoint>())
                    {
                        permittedSpawnPoints.Add(tsp);
                    }
                });
            }
            else
            {
                trafficSpawnPoints.ForEach((tsp) =>
                {
                    if (tsp.GetComponent<BackSpawnPoint>())
                    {
                        permittedSpawnPoints.Add(tsp);
                    }
                });
            }

            int _listElementsMaxCount, _lastElementIndex;

            int _lastSpawnPointIndex = 0;
            int _newSpawnPointIndex = 0;

            int _randSign = 0;

            _listElementsMaxCount = permittedSpawnPoints.Count;
            _lastElementIndex = _listElementsMaxCount - 1;

            // If lastSpawnPoint is not in the list, the index stays 0, so the next point picked is
            // index 1.
            if (permittedSpawnPoints.Contains(lastSpawnPoint))
            {
                _lastSpawnPointIndex = permittedSpawnPoints.IndexOf(lastSpawnPoint);
            }
            else
            {
                Debug.Log("List doesn't contain targeted element");
            }
            if (_lastSpawnPointIndex == 0)
            {
                _newSpawnPointIndex = 1;
                direction = 1;
                lastSpawnPoint = permittedSpawnPoints[_newSpawnPointIndex];

                return lastSpawnPoint;
            }
            else if (_lastSpawnPointIndex == _lastElementIndex)
            {
                _newSpawnPointIndex = _lastSpawnPointIndex - 1;
                direction = -1;
                lastSpawnPoint = permittedSpawnPoints[_newSpawnPointIndex];
                return lastSpawnPoint;
            }
            else
            {
                // The random sign is used both as the index offset and as the direction handed
                // back to the caller.
                _randSign = HelperMethods.getRandomSign();
                _newSpawnPointIndex = _lastSpawnPointIndex + _randSign;
                direction = _randSign;
                lastSpawnPoint = permittedSpawnPoints[_newSpawnPointIndex];
                return lastSpawnPoint;
            }
        }

        /// <summary>
        /// This returns false only when the 15-unit sphere finds more than one player or traffic
        /// collider; no hits, or a single hit whether it is this car or not, returns true.
        /// </summary>
        private bool isSurroundingClearCheck()
        {
            inRange = Physics.OverlapSphere(cTransform.position, Constants.OVERLAP_SPHERE_RADIUS_15, Constants.COLLISION_LAYER_MASK);

            if (inRange.Length == 1)
            {
                int _possibleSelf = inRange.ToList().Where((c) => c.gameObject == cGameObject).ToList().Count;

                if (_possibleSelf == 1)
                {
                    return true;
                }
            }
            else if (inRange.Length > 1)
            {
                return false;
            }
            return true;
        }

        private void debugDrawGizmos()
        {

        }

        /// <summary>
        /// For example, with the player at 100 and this car at 80, the gap is 20, and if the
        /// allowed maximum is 15 the contact is an accident. Because the value is absolute, a much
        /// slower player also causes one, and back-driving cars always do.
        /// </summary>
        private void handlePlayerCollision(Collider other)
        {
            if (other.tag == Constants.TAG_PLAYER)
            {
                float _playerToThisDifference = Mathf.Abs(this._playerSpeed - this.drivingSpeed);

                if (_playerToThisDifference > GameDataContainer.instance.allowedMaximumOfSpeedDifference || _isDrivingBack)
                {
                    this.sendAccident();
                    // The player gets the closing speed from this frame's motion step.
                    playerCarReference.initializeHitAccident(this._movingPosValue);
                }
                else
                {
                    // The isCarAlive guard keeps later trigger entries from raising the hit event
                    // again or starting another accident coroutine.
                    if (this.isCarAlive)
                    {
                        this.sendHit();
                        StartCoroutine(this.handleAccident(false));
                        this.setSystems(false);
                        this.isCarAlive = false;
                    }
                }
            }
            if (other.tag == Constants.TAG_TRAFFIC_CAR)
            {
                if (this.isCarAlive)
                {
                    StartCoroutine(this.handleAccident(false));
                    this.setSystems(false);
                    this.isCarAlive = false;
                }
            }
        }

        private void sendAccident()
        {
            // Raising an event that has no subscribers would throw a NullReferenceException, so
            // the code checks for null first.
            if (TrafficCar.onAccident != null)
            {
                TrafficCar.onAccident();
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onAccident'");
            }
        }

        private void sendHit()
        {
            if (TrafficCar.onHit != null)
            {
                TrafficCar.onHit();
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onHit'");
            }
        }

        /// <summary>
        /// The overtake module is switched together with the lights, so blinking toggles it as
        /// well.
        /// </summary>
        private void setSystems(bool isOn)
        {
            this.overtakeModule.SetActive(isOn);
            this.carBrakeLights.SetActive(isOn);
            this.carLeftTurnLight.SetActive(isOn);
            this.carRightTurnLight.SetActive(isOn);
        }
      
        #endregion

        #region COROUTINES
        /// <summary>
        /// Timing: the body blinks 8 times 0.25 s apart (2 s), the turn lights 8 times 0.5 s apart
        /// (4 s), and resetCar is called after 3 s.
        /// </summary>
        private IEnumerator handleAccident(bool isGameOver)
        {
            if (!isGameOver)
            {
                StartCoroutine(this.blinkCar(8));
            }
            StartCoroutine(this.blinkTurnLights(8, -1));
            StartCoroutine(this.blinkTurnLights(8, 1));

            yield return new WaitForSeconds(3.0f);
            TrafficMaster.instance.resetCar(this.cGameObject);
        }

        /// <summary>
        /// The loop starts with everything off and toggles on each step, so after an even count of
        /// 8 it ends with the systems on.
        /// </summary>
        private IEnumerator blinkCar(int amount)
        {
            bool _isOn = false;

            while (amount > 0)
            {
                this.setSystems(_isOn);
                _isOn = !_isOn;
                amount--;

                yield return new WaitForSeconds(0.25f);
            }
        }

        /// <summary>
        /// A side of -1 blinks the left light and 1 the right, ending with it off; any other value
        /// only waits one frame.
        /// </summary>
        private IEnumerator blinkTurnLights(int amountOfBlinks, int side)
        {
            bool _blinkFlag = true;

            if (side == -1)
            {
                while (amountOfBlinks > 0)
                {
                    this.carLeftTurnLight.SetActive(_blinkFlag);
                    _blinkFlag = !_blinkFlag;
                    amountOfBlinks--;

                    yield return new WaitForSeconds(0.5f);
                }
                this.carLeftTurnLight.SetActive(false);
            }

            if (side == 1)
            {
                while (amountOfBlinks > 0)
                {
                    this.carRightTurnLight.SetActive(_blinkFlag);
                    _blinkFlag = !_blinkFlag;
                    amountOfBlinks--;

                    yield return new WaitForSeconds(0.5f);
                }
                this.carRightTurnLight.SetActive(false);
            }
            else
            {
                yield return null;
            }
        }
        #endregion
    }

    #region DELEGATES
    /// <summary>
    /// This delegate takes a single object argument.
    /// </summary>
    public delegate void onTrafficCarRef(object val);
    #endregion
}
