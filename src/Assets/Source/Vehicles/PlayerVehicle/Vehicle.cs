using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.Components;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.SettingsData;
using Assets.Source.InputControl.Base;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Base;
using Assets.Source.Vehicles.Components;
using Assets.Source.Vehicles.TrafficCars;
using UnityEngine;

namespace Assets.Source.Vehicles.PlayerVehicle
{
    public class Vehicle : BasePlayerCar, IMessaging
    {
        /// <summary>
        /// Raw units per second at full gas; the speed stat times topSpeedPerStat caps the raw
        /// speed, the braking stat times brakingPerStat is the raw units per second taken off at
        /// full brake, and the handling stat times handlingPerStat is the sideways units per second
        /// at full steer.
        /// </summary>
        [Header("Parameters")]
        public float accelIntensity = 6.0f;
        public float topSpeedPerStat = 1.0f;
        public float brakingPerStat = 0.5f;
        public float handlingPerStat = 0.1f;

        /// <summary>
        /// Each gear spans this many km/h of real speed, starting at gear 1.
        /// </summary>
        public float gearSpeedStep = 40.0f;
        public int maxGear = 6;

        public float engineIdlePitch = 0.6f;
        public float enginePitchPerSpeed = 0.015f;

        /// <summary>
        /// Used only when the car object has no BoxCollider of its own.
        /// </summary>
        public Vector3 colliderSize = new Vector3(2.0f, 1.5f, 4.0f);
        public Vector3 colliderCenter = new Vector3(0.0f, 0.75f, 0.0f);

        /// <summary>
        /// The wall rays start this far above the car's pivot.
        /// </summary>
        public float wallRayHeight = 0.5f;

        [Header("Car components")]
        public CarWheels carWheels;
        public CarPhysics carPhysics;
        public CarBody carBody;
        public CarAudio carAudio;

        private CarSpecifications _specs;
        private Controls _controls;
        private BoxCollider _boxCollider;
        private bool _isCrashed;

        public void OnEnable()
        {
            subscribe();
        }

        public void OnDisable()
        {
            unsubscribe();
        }

        /// <summary>
        /// PlayerCreator fills the fields after AddComponent has run Awake, so the setup waits
        /// for Start.
        /// </summary>
        public void Start()
        {
            this.initializeBody();
            this.initializeAudio();
            this.updateDashboard();
            this.sendPlayerReference();
        }

        public void Update()
        {
            _controls = _isCrashed ? new Controls() : InputMaster.instance.control;

            this.updateDrivingSpeed();
            this.updateSteering();
            this.updateDashboard();
            this.updateWheels();
            this.updateBodyTilt();
            this.updateEngineSound();
        }

        public void initializeSpecifications(CarSpecifications specs)
        {
            _specs = specs;
        }

        /// <summary>
        /// After a crash the input is ignored, so the car stays stopped.
        /// </summary>
        public override void initializeHitAccident(float val)
        {
            _isCrashed = true;
            this.setDrivingSpeed(0.0f);
            this.playSound(carAudio.crashSoundSource, carAudio.crashSoundClip);
        }

        #region PRIVATE METHODS

        private void initializeBody()
        {
            gameObject.layer = Constants.LAYER_PLAYER_NUM;
            gameObject.tag = Constants.TAG_PLAYER;

            _boxCollider = GetComponent<BoxCollider>();
            if (_boxCollider == null)
            {
                _boxCollider = gameObject.AddComponent<BoxCollider>();
                _boxCollider.size = colliderSize;
                _boxCollider.center = colliderCenter;
            }

            // The car is moved by its transform; the rigidbody is there so that traffic triggers
            // report it.
            Rigidbody _rigidbody = GetComponent<Rigidbody>();
            if (_rigidbody == null)
            {
                _rigidbody = gameObject.AddComponent<Rigidbody>();
            }
            _rigidbody.useGravity = false;
            _rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
            _rigidbody.mass = carPhysics.vehicleMass;

            carBody.vehicleMesh.material.color = carBody.paintColor;
        }

        private void initializeAudio()
        {
            float _volume = SettingsDataContainer.instance.soundEffectsVolume;

            carAudio.engineSource.volume = _volume;
            carAudio.gearBoxSource.volume = _volume;
            carAudio.crashSoundSource.volume = _volume;
            carAudio.hitSoundSource.volume = _volume;

            carAudio.engineSource.loop = true;
            this.playSound(carAudio.engineSource, carAudio.engineSoundClip);
        }

        private void updateDrivingSpeed()
        {
            float _rawSpeed = RawDrivingSpeed;

            if (_controls.driveInput > 0.0f)
            {
                _rawSpeed = Mathf.Min(_rawSpeed + accelIntensity * _controls.driveInput * Time.deltaTime, _specs.speed * topSpeedPerStat);
            }
            else if (_controls.driveInput < 0.0f)
            {
                _rawSpeed = Mathf.Max(_rawSpeed - _specs.braking * brakingPerStat * -_controls.driveInput * Time.deltaTime, 0.0f);
            }

            this.setDrivingSpeed(_rawSpeed);
        }

        /// <summary>
        /// The car stays at its z; the road and the traffic move at its raw speed.
        /// </summary>
        private void setDrivingSpeed(float rawSpeed)
        {
            RawDrivingSpeed = rawSpeed;
            GameDataContainer.instance.tilesMoveSpeed = rawSpeed;
        }

        /// <summary>
        /// A wall within half the car's width plus this frame's step stops the car with its side
        /// at the wall.
        /// </summary>
        private void updateSteering()
        {
            RaycastHit _hit;
            float _step = _specs.handling * handlingPerStat * _controls.steerInput * Time.deltaTime;
            float _halfWidth = _boxCollider.size.x / 2.0f;
            Vector3 _direction = Vector3.right * Mathf.Sign(_step);
            Vector3 _position = transform.position;
            Vector3 _rayOrigin = new Vector3(_position.x, _position.y + wallRayHeight, _position.z);

            if (Physics.Raycast(_rayOrigin, _direction, out _hit, _halfWidth + Mathf.Abs(_step), Constants.LAYER_WALL_MASK))
            {
                _position.x = _hit.point.x - _direction.x * _halfWidth;
            }
            else
            {
                _position.x += _step;
            }

            transform.position = _position;
        }

        private void updateDashboard()
        {
            carDashboard.actualRealSpeed = (ushort)Mathf.RoundToInt(RawDrivingSpeed * GameDataContainer.instance.rawToRealSpeedMultiplier);

            int _gear = Mathf.Min(1 + (int)(carDashboard.actualRealSpeed / gearSpeedStep), maxGear);

            // The first call, from Start, only sets the gear.
            if (CurrentRealGear != 0 && _gear != CurrentRealGear)
            {
                this.playSound(carAudio.gearBoxSource, carAudio.gearShiftSoundClip);
            }

            CurrentRealGear = _gear;
        }

        private void updateWheels()
        {
            carWheels.axles.ForEach((axle) =>
            {
                axle.leftWheel.spinWheel(RawDrivingSpeed);
                axle.rightWheel.spinWheel(RawDrivingSpeed);

                if (axle.axleType == Axle.AXLE.FRONT)
                {
                    axle.leftWheel.turnWheel(_controls.steerInput * carWheels.wheelTurnAngle);
                    axle.rightWheel.turnWheel(_controls.steerInput * carWheels.wheelTurnAngle);
                }
            });
        }

        private void updateBodyTilt()
        {
            carBody.vehicleBodyTransform.localRotation = Quaternion.Euler(
                -_controls.driveInput * carPhysics.forwardTiltAmount,
                0.0f,
                -_controls.steerInput * carPhysics.sideTiltAmount);
        }

        private void updateEngineSound()
        {
            carAudio.engineSource.pitch = engineIdlePitch + RawDrivingSpeed * enginePitchPerSpeed;
        }

        private void receiveHit()
        {
            this.playSound(carAudio.hitSoundSource, carAudio.hitSoundClip);
        }

        private void playSound(AudioSource source, AudioClip clip)
        {
            source.clip = clip;
            source.Play();
        }

        #endregion

        #region Messaging

        public void subscribe()
        {
            TrafficCar.onHit += receiveHit;
        }

        public void unsubscribe()
        {
            TrafficCar.onHit -= receiveHit;
        }

        #endregion
    }
}
