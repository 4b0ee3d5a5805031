/*
 * Keeps the car, wheel and paint slots, each pairing an object with its unlock and price specs,
 * through a static instance kept across scene loads. Only the specs persist: the surviving
 * instance overwrites each slot's specs from a binary file in Awake and writes them all back when
 * the application quits. The slot arrays and their order come from the inspector, and the file is
 * matched to them by index.
 */
using Assets.Source.DataControl.Components;
using Assets.Source.Utilities;
using System.IO;
using TrafficRacerUtility;
using UnityEngine;

namespace Assets.Source.DataControl.VehiclesData
{
	using Assets.Source.DataControl.CarsData.Components;

	public class CarsResourcesContainer : MonoBehaviour, ISingleton
	{
		public static CarsResourcesContainer instance;

		public CarDataSlot[] carsDataSlots = new CarDataSlot[0];
		public WheelDataSlot[] wheelsDataSlots = new WheelDataSlot[0];
		public PaintDataSlot[] paintDataSlots = new PaintDataSlot[0];

		/// <summary>
		/// Not part of the saved data; saveCarsData writes only the slot specs.
		/// </summary>
		public VehicleCreatorModule vehicleCreator = new VehicleCreatorModule();

		public void Awake()
		{
			singleton();

			if (instance == this)
			{
				loadCarsData();
			}
		}

		public void OnApplicationQuit()
		{
			saveCarsData();
		}

		private void loadCarsData()
		{
			string path = Path.Combine(Application.persistentDataPath, Constants.PPATH_CARS_DATA);

			if (File.Exists(path))
			{
				CarsData data = DataSerializer.ReadFromBinaryFile<CarsData>(path);

				// Loops run over the slot arrays, so saved entry i goes to slot i; extra saved
				// entries are ignored, and a save with fewer entries than slots throws
				// IndexOutOfRangeException.
				for (int i = 0; i < carsDataSlots.Length; i++)
				{
					carsDataSlots[i].carSpecs = data.carsSpecs[i];
				}

				for (int i = 0; i < wheelsDataSlots.Length; i++)
				{
					wheelsDataSlots[i].wheelSpecs = data.wheelsSpecs[i];
				}

				for (int i = 0; i < paintDataSlots.Length; i++)
				{
					paintDataSlots[i].paintSpecs = data.paintsSpecs[i];
				}
			}
		}

		private void saveCarsData()
		{
			string path = Path.Combine(Application.persistentDataPath, Constants.PPATH_CARS_DATA);
			CarsData data = new CarsData();

			// Sized from the slots, so the file holds one entry per slot at the time of saving.
			data.carsSpecs = new CarSpecifications[carsDataSlots.Length];
			data.wheelsSpecs = new WheelSpecifications[wheelsDataSlots.Length];
			data.paintsSpecs = new PaintSpecifications[paintDataSlots.Length];

			for (int i = 0; i < carsDataSlots.Length; i++)
			{
				data.carsSpecs[i] = carsDataSlots[i].carSpecs;
			}

			for (int i = 0; i < wheelsDataSlots.Length; i++)
			{
				data.wheelsSpecs[i] = wheelsDataSlots[i].wheelSpecs;
			}

			for (int i = 0; i < paintDataSlots.Length; i++)
			{
				data.paintsSpecs[i] = paintDataSlots[i].paintSpecs;
			}

			DataSerializer.WriteToBinaryFile(path, data);
		}

		public void singleton()
		{
			if (instance != null)
			{
				DestroyImmediate(this.gameObject);
				return;
			}

			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
}
