/*
 * Pairs an axle's two wheels with its front or rear type; Vehicle turns only the wheels of front
 * axles.
 */
namespace Assets.Source.Vehicles.Components
{
    [System.Serializable]
    public class Axle
    {
        public enum AXLE { FRONT, REAR }

        public AXLE axleType;
        public WheelObject leftWheel;
        public WheelObject rightWheel;
    }
}
