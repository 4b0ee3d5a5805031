/*
 * Builds the garage's selectable scene objects from the car, wheel and paint slot arrays held by
 * CarsResourcesContainer.instance, which the constructor copies into public fields.
 * createBodiesObject instantiates one garage car per car slot and copies that slot's specs onto
 * its GarageCar component. It then calls createWheels to hang every wheel variant on each of the
 * car's four anchors, and parents the car under the given transform. createPaintsObjects does the
 * same for paints, without the wheel step. Both creators return their components in slot order, or
 * null when their slot array is empty.
 */
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.GarageSystem.Components;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.GarageSystem
{
    public class GarageSpawner
    {
        //Objects that holds prefabricated resources for spawn
        public CarDataSlot[] carsDataSlots = new CarDataSlot[0];
        public WheelDataSlot[] wheelsSlotObjects = new WheelDataSlot[0];
        public PaintDataSlot[] paintSlotObjects = new PaintDataSlot[0];


        /// <summary>
        /// Replaces the empty defaults with the container's arrays, so
        /// CarsResourcesContainer.instance must already be assigned when a spawner is constructed.
        /// </summary>
        public GarageSpawner()
        {
            carsDataSlots = CarsResourcesContainer.instance.carsDataSlots;
            wheelsSlotObjects = CarsResourcesContainer.instance.wheelsDataSlots;
            paintSlotObjects = CarsResourcesContainer.instance.paintDataSlots;
        }

        /// <summary>
        /// Reports whether the list has any elements; a null list throws a NullReferenceException
        /// on the Count read.
        /// </summary>
        bool isInitialized<T>(List<T> list)
        {

            if (list.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every car is instantiated at the world origin with no rotation, and it joins the
        /// hierarchy only after its wheels exist. With 4 car slots and 3 wheel slots, the result is
        /// a list of 4 GarageCar components carrying 48 wheel clones, 3 on each anchor. The caller
        /// gets null, not an empty list, when there are no car slots.
        /// </summary>
        public List<GarageCar> createBodiesObject(Transform parent)
        {
            List<GarageCar> lstCars = new List<GarageCar>();
            GameObject objPrefabricated;
            GameObject cloneObject;
            GarageCar garageController;
            Vector3 vectPos = Vector3.zero;
            Quaternion quaternionRot = Quaternion.identity;

            if (carsDataSlots.Length > 0)
            {
                for (byte i = 0; i < carsDataSlots.Length; i++)
                {
                    objPrefabricated = carsDataSlots[i].carObject.garageCarPrefab.gameObject;
                    cloneObject = Object.Instantiate(objPrefabricated, vectPos, quaternionRot);
                    // Instantiate names a clone after its prefab with a "(Clone)" suffix.
                    // Restoring the plain prefab name matters because
                    // GarageSynchronizer.updateVehicleCreatorBodyResource stores the object's name
                    // as a resource name.
                    cloneObject.name = objPrefabricated.name;
                    garageController = cloneObject.GetComponent<GarageCar>();
                    // Only the current speed, handling, braking and the unlocked flag are copied;
                    // the default, limit and price values stay in the slot.
                    garageController.speed = carsDataSlots[i].carSpecs.speed;
                    garageController.handling = carsDataSlots[i].carSpecs.handling;
                    garageController.braking = carsDataSlots[i].carSpecs.braking;
                    garageController.isUnlocked = carsDataSlots[i].carSpecs.isUnlocked;

                    // Wheels are built while the car is still unparented at the origin, so each
                    // wheel takes its anchor's world pose at that moment.
                    createWheels(garageController, wheelsSlotObjects);

                    // Assigning parent keeps the car's world position, so it stays at the origin
                    // while joining the given transform's hierarchy.
                    garageController.gameObject.transform.parent = parent;

                    lstCars.Add(garageController);
                }

                return lstCars;
            }

            return null;
        }

        /// <summary>
        /// Instantiates every wheel resource once on each of anchorFL, anchorFR, anchorRL and
        /// anchorRR, in that order, and appends each clone to the matching list on the GarageCar.
        /// Within each list, index i holds the clone of resources[i], so the four lists stay
        /// aligned with the wheel slot array. An empty resources array leaves the car with no
        /// wheels.
        /// </summary>
        public void createWheels(GarageCar garageCar, WheelDataSlot[] resources)
        {

            if (resources.Length > 0)
            {
                byte i;
                byte wheelCount = (byte)resources.Length;

                /// FL ////////////////////////////////////////////////////////////////////////////

                i = 0;

                // The anchor's world pose is read once and reused for every wheel variant, so all
                // variants on one anchor sit at the same spot.
                Vector3 positionFL = garageCar.wheelsAnchors.anchorFL.position;
                Quaternion rotationFL = garageCar.wheelsAnchors.anchorFL.rotation;

                GameObject objectFL;
                GameObject cloneObjectFL;
                GarageWheel garageWheelFL;

                for (; i < wheelCount; i++)
                {
                    objectFL = resources[i].wheelObject.garageWheelPrefab.gameObject;
                    cloneObjectFL = Object.Instantiate(objectFL, positionFL, rotationFL);
                    cloneObjectFL.name = objectFL.name;
                    garageWheelFL = cloneObjectFL.GetComponent<GarageWheel>();
                    garageWheelFL.isUnlocked = resources[i].wheelSpecs.isUnlocked;

                    // The anchor's localScale is applied while the clone has no parent, so it acts
                    // as the clone's world scale. The parent assignment below then keeps that
                    // scale along with the clone's world position and rotation.
                    cloneObjectFL.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorFL.localScale;
                    cloneObjectFL.gameObject.transform.parent = garageCar.wheelsAnchors.anchorFL;

                    garageCar.wheelsFL.Add(cloneObjectFL.gameObject);
                }

                /// FR ////////////////////////////////////////////////////////////////////////////

                i = 0;

                // Same steps for anchorFR; i was reset to 0 just above, so this loop again walks
                // every resource from the first.
                Vector3 positionFR = garageCar.wheelsAnchors.anchorFR.position;
                Quaternion rotationFR = garageCar.wheelsAnchors.anchorFR.rotation;

                GameObject objectFR;
                GameObject cloneObjectFR;
                GarageWheel garageWheelFR;

                for (; i < wheelCount; i++)
                {
                    objectFR = resources[i].wheelObject.garageWheelPrefab.gameObject;
                    cloneObjectFR = Object.Instantiate(objectFR, positionFR, rotationFR);
                    cloneObjectFR.name = objectFR.name;
                    garageWheelFR = cloneObjectFR.GetComponent<GarageWheel>();
                    garageWheelFR.isUnlocked = resources[i].wheelSpecs.isUnlocked;

                    cloneObjectFR.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorFR.localScale;
                    cloneObjectFR.gameObject.transform.parent = garageCar.wheelsAnchors.anchorFR;

                    garageCar.wheelsFR.Add(cloneObjectFR.gameObject);
                }

                /// RL /////////////////////////////////////////////////////////////////////////////

                i = 0;

                Vector3 positionRL = garageCar.wheelsAnchors.anchorRL.position;
                Quaternion rotationRL = garageCar.wheelsAnchors.anchorRL.rotation;

                GameObject objectRL;
                GameObject cloneObjectRL;
                GarageWheel garageWheelRL;

                for (; i < wheelCount; i++)
                {
                    objectRL = resources[i].wheelObject.garageWheelPrefab.gameObject;
                    cloneObjectRL = Object.Instantiate(objectRL, positionRL, rotationRL);
                    cloneObjectRL.name = objectRL.name;
                    garageWheelRL = cloneObjectRL.GetComponent<GarageWheel>();
                    garageWheelRL.isUnlocked = resources[i].wheelSpecs.isUnlocked;

                    cloneObjectRL.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorRL.localScale;
                    cloneObjectRL.gameObject.transform.parent = garageCar.wheelsAnchors.anchorRL;

                    garageCar.wheelsRL.Add(cloneObjectRL.gameObject);
                }

                /// RR ////////////////////////////////////////////////////////////////////////////

                i = 0;

                // Last of the four passes; after it, each anchor holds wheelCount clones, one per
                // wheel resource.
                Vector3 positionRR = garageCar.wheelsAnchors.anchorRR.position;
                Quaternion rotationRR = garageCar.wheelsAnchors.anchorRR.rotation;

                GameObject objectRR;
                GameObject cloneObjectRR;
                GarageWheel garageWheelRR;

                for (; i < wheelCount; i++)
                {
                    objectRR = resources[i].wheelObject.garageWheelPrefab.gameObject;
                    cloneObjectRR = Object.Instantiate(objectRR, positionRR, rotationRR);
                    cloneObjectRR.name = objectRR.name;
                    garageWheelRR = cloneObjectRR.GetComponent<GarageWheel>();
                    garageWheelRR.isUnlocked = resources[i].wheelSpecs.isUnlocked;

                    cloneObjectRR.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorRR.localScale;
                    cloneObjectRR.gameObject.transform.parent = garageCar.wheelsAnchors.anchorRR;

                    garageCar.wheelsRR.Add(cloneObjectRR.gameObject);
                }
            }
        }

        /// <summary>
        /// Instantiates one GaragePaint per paint slot at the origin, copies the slot's
        /// garagePaintColor and unlocked flag onto it, and parents it under the given transform. As
        /// with cars, each clone keeps its prefab's name, and the method returns null rather than
        /// an empty list when there are no paint slots.
        /// </summary>
        public List<GaragePaint> createPaintsObjects(Transform parent)
        {
            List<GaragePaint> lstPaints = new List<GaragePaint>();
            GameObject objPrefabricated;
            GameObject cloneObject;
            GaragePaint garageController;

            Vector3 vectPos = Vector3.zero;
            Quaternion quaternionRot = Quaternion.identity;

            if (paintSlotObjects.Length > 0)
            {
                for (byte i = 0; i < paintSlotObjects.Length; i++)
                {
                    objPrefabricated = paintSlotObjects[i].paintObject.garagePaintPrefab.gameObject;
                    cloneObject = Object.Instantiate(objPrefabricated, vectPos, quaternionRot);
                    cloneObject.name = objPrefabricated.name;
                    garageController = cloneObject.GetComponent<GaragePaint>();
                    garageController.paintColor = paintSlotObjects[i].paintObject.garagePaintColor;
                    garageController.isUnlocked = paintSlotObjects[i].paintSpecs.isUnlocked;
                    garageController.gameObject.transform.parent = parent;

                    lstPaints.Add(garageController);
                }

                return lstPaints;
            }

            return null;
        }
    }
}
