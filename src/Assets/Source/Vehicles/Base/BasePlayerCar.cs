/*
 * Declares player and overtake delegates that take objects and a slip delegate that takes a bool.
 */
namespace Assets.Source.Vehicles.Base
{
    public delegate void onPlayer(object val);
}

namespace Assets.Source.Vehicles.Components
{
    public delegate void onSlip(bool b);
    public delegate void onOvertake(object score);
}
