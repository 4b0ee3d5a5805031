/*
 * Panel whose two button handlers store the chosen world, A or B, in the shared game data for
 * later scenes to read.
 */
using UnityEngine;
using Assets.Source.UI.Base;
using Assets.Source.DataControl.GameData;

namespace Assets.Source.UI
{
	public class LocationPanel : BasePanel
	{
		public void chooseLocationWorldA()
		{
			GameDataContainer.instance.worldType = GameDataContainer.WORLD_TYPE.WORLD_A;
		}

		public void chooseLocationWorldB()
		{
			GameDataContainer.instance.worldType = GameDataContainer.WORLD_TYPE.WORLD_B;
		}
	}
}
