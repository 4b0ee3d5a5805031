/*
 * Contract for a vehicle module that holds its BasePlayerCar master and Controls, is initialized,
 * and is updated with the controls passed in.
 */
using Assets.Source.InputControl.Base;
using Assets.Source.UI.Master;
using Assets.Source.Vehicles.Base;

namespace Assets.Source.Vehicles.Components
{
    public interface IModule
    {
        BasePlayerCar master { get; set; }
        Controls controls { get; set; }


        void updateModule(Controls controls);
        void initializeModule();
    }
}
