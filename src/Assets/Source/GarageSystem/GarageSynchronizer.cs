/*
 * Reads and writes the car, wheel and paint slot data held by CarsResourcesContainer.instance,
 * taking the slot arrays once in its constructor. The synchronize methods copy a slot's values
 * into new specification objects for callers. The unlock and write methods change values inside
 * the slots. The updateVehicleCreator methods store the chosen resource names and stats on the
 * container's vehicleCreator. Every index is a byte into the matching slot array, so an index at
 * or past the array's length throws IndexOutOfRangeException.
 */
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.VehiclesData;
using UnityEngine;

namespace Assets.Source.GarageSystem
{
    public class GarageSynchronizer
    {
        private CarDataSlot[] carsSlotObjects = new CarDataSlot[0];
        private WheelDataSlot[] wheelSlotObjects = new WheelDataSlot[0];
        private PaintDataSlot[] paintSlotObjects = new PaintDataSlot[0];

        /// <summary>
        /// CarsResourcesContainer.instance must be assigned before construction, since the arrays
        /// are read here and nowhere else.
        /// </summary>
        public GarageSynchronizer()
        {
            carsSlotObjects = CarsResourcesContainer.instance.carsDataSlots;
            wheelSlotObjects = CarsResourcesContainer.instance.wheelsDataSlots;
            paintSlotObjects = CarsResourcesContainer.instance.paintDataSlots;
        }

        /// <summary>
        /// Takes the specifications and availability state of a car native to its internal calculations.
        /// </summary>
        /// <param name="carIndex">The native index of the car. NOT THE CLIENT INDEX.</param>
        public CarSpecifications synchronizeCarSpecs(byte carIndex)
        {
            // The eleven values go to CarSpecifications in this order: speed, handling and
            // braking, each as default, limit and current value, then the unlocked flag and the
            // price. A change on either side must keep this order.
            ushort speedDefaultVal = carsSlotObjects[carIndex].carSpecs.speedDefaultVal;
            ushort speedLimitVal = carsSlotObjects[carIndex].carSpecs.speedLimitVal;
            ushort speed = carsSlotObjects[carIndex].carSpecs.speed;

            ushort handlingDefaultVal = carsSlotObjects[carIndex].carSpecs.handlingDefaultVal;
            ushort handlingLimitVal = carsSlotObjects[carIndex].carSpecs.handlingLimitVal;
            ushort handling = carsSlotObjects[carIndex].carSpecs.handling;

            ushort brakingDefaultVal = carsSlotObjects[carIndex].carSpecs.brakingDefaultVal;
            ushort brakingLimitVal = carsSlotObjects[carIndex].carSpecs.brakingLimitVal;
            ushort braking = carsSlotObjects[carIndex].carSpecs.braking;

            bool isUnlocked = carsSlotObjects[carIndex].carSpecs.isUnlocked;

            ushort price = carsSlotObjects[carIndex].carSpecs.price;

            CarSpecifications returnCarSpecs = new CarSpecifications(speedDefaultVal, speedLimitVal, speed, handlingDefaultVal, handlingLimitVal, handling, brakingDefaultVal, brakingLimitVal, braking, isUnlocked, price);

            return returnCarSpecs;

        }

        /// <summary>
        /// Wheels and paints carry only an unlocked flag and a price, so their snapshots hold just
        /// those two values.
        /// </summary>
        public WheelSpecifications synchronizeWheels(byte wheelsIndex)
        {
            bool isUnlocked = wheelSlotObjects[wheelsIndex].wheelSpecs.isUnlocked;
            ushort price = wheelSlotObjects[wheelsIndex].wheelSpecs.price;

            WheelSpecifications returnWheelSpecs = new WheelSpecifications(isUnlocked, price);

            return returnWheelSpecs;
        }

        public PaintSpecifications synchronizePaints(byte paintsIndex)
        {
            bool isUnlocked = paintSlotObjects[paintsIndex].paintSpecs.isUnlocked;
            ushort price = paintSlotObjects[paintsIndex].paintSpecs.price;

            PaintSpecifications returnPaintSpecs = new PaintSpecifications(isUnlocked, price);

            return returnPaintSpecs;
        }

        public void updateVehicleCreatorBodyResource(GameObject body)
        {
            // Only the name is stored. GarageSpawner gives each spawned clone its prefab's name,
            // so passing a spawned garage object yields the prefab name and not one ending in
            // "(Clone)".
            CarsResourcesContainer.instance.vehicleCreator.bodyResourceName = body.name;
        }

        public void updateVehicleCreatorWheelResource(GameObject wheel)
        {
            CarsResourcesContainer.instance.vehicleCreator.wheelResourceName = wheel.name;
        }

        public void updateVehicleCreatorPaintResource(GameObject paint)
        {
            CarsResourcesContainer.instance.vehicleCreator.paintResourceName = paint.name;
        }

        public void updateVehicleCreatorSpecsResources(ushort speed, ushort handling, ushort braking)
        {
            // The three stats are written together, with no check against the slot's limit values.
            CarsResourcesContainer.instance.vehicleCreator.speed = speed;
            CarsResourcesContainer.instance.vehicleCreator.handling = handling;
            CarsResourcesContainer.instance.vehicleCreator.braking = braking;
        }

        /// <summary>
        /// Unlocking also zeroes the price, so a later synchronizeCarSpecs call reports the car as
        /// unlocked with price 0.
        /// </summary>
        public void unlockCar(byte carIndex)
        {
            carsSlotObjects[carIndex].carSpecs.price = 0;
            carsSlotObjects[carIndex].carSpecs.isUnlocked = true;
        }

        public void unlockWheel(byte wheelsIndex)
        {
            wheelSlotObjects[wheelsIndex].wheelSpecs.price = 0;
            wheelSlotObjects[wheelsIndex].wheelSpecs.isUnlocked = true;
        }

        public void unlockPaint(byte paintsIndex)
        {
            paintSlotObjects[paintsIndex].paintSpecs.price = 0;
            paintSlotObjects[paintsIndex].paintSpecs.isUnlocked = true;
        }

        /// <summary>
        /// Writes go straight into the slot with no clamping. For example, writing 300 leaves speed
        /// at 300 even when speedLimitVal is lower, and the next synchronizeCarSpecs returns 300.
        /// </summary>
        public void writeSpeedToCarsSpecsSlot(byte carIndex, ushort value)
        {
            carsSlotObjects[carIndex].carSpecs.speed = value;
        }

        public void writeHandlingToCarsSpecsSlot(byte carIndex, ushort value)
        {
            carsSlotObjects[carIndex].carSpecs.handling = value;
        }

        public void writeBrakingToCarsSpecsSlot(byte carIndex, ushort value)
        {
            carsSlotObjects[carIndex].carSpecs.braking = value;
        }
    }
}
