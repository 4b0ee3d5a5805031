/*
 * Declares player and overtake delegates that take objects and a slip delegate that takes a bool,
 * and the abstract player car that announces itself through onPlayerRef.
 */
using Assets.Source.DataControl.CarsData.Components;
using UnityEngine;

namespace Assets.Source.Vehicles.Base
{
    public delegate void onPlayer(object val);

    public abstract class BasePlayerCar : MonoBehaviour
    {
        public static event onPlayer onPlayerRef;

        public CarDashBoard carDashboard;

        public int CurrentRealGear { get { return _currentRealGear; } protected set { _currentRealGear = value; } }
        public float RawDrivingSpeed { get { return _rawDrivingSpeed; } protected set { _rawDrivingSpeed = value; } }

        private int _currentRealGear;
        private float _rawDrivingSpeed;

        public abstract void initializeHitAccident(float val);

        protected void sendPlayerReference()
        {
            if (BasePlayerCar.onPlayerRef != null)
            {
                BasePlayerCar.onPlayerRef(this);
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onPlayerRef'");
            }
        }
    }
}

namespace Assets.Source.Vehicles.Components
{
    public delegate void onSlip(bool b);
    public delegate void onOvertake(object score);
}
