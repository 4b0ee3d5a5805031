/*
 * Declares the parameterless onTrafficCar delegate used by TrafficCar's static hit and accident
 * events.
 */
using Assets.Source.Utilities;

namespace Assets.Source.Vehicles.TrafficCars
{
    public delegate void onTrafficCar();
}
