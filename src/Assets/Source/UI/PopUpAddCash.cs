/*
 * Tells the player how much cash is missing for an item: setPanelData reads current cash from the
 * profile, converts its argument to the item price and writes the difference into the message
 * text.
 */
using System;
using Assets.Source.UI.Base;
using Assets.Source.DataControl.CarsData.Components;
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.DataControl.Profile;

namespace Assets.Source.UI
{
    /// <summary>
    /// This class holds the pop up add cash win panel stuff.
    /// </summary>
    public class PopUpAddCash : BasePanel
    {

        public Button confirmButton;
        public Text popUpMessageText;
        private string message = string.Empty;

        private int moneyToAdd = 0;
        private int itemPrice = 0;
        private int moneyPresent = 0;

        public void setPanelData(object args)
        {
            moneyPresent = ProfileDataContainer.instance.getUserCash();
            itemPrice = Convert.ToInt32(args);
            // A price of 500 with 320 cash gives 180; cash at or above the price gives zero or a
            // negative number.
            moneyToAdd = itemPrice - moneyPresent;
            message = string.Format("You still need <size=25><color=red>{0}</color></size> cash to get this.\nWould you like to buy more cash?", moneyToAdd);
            popUpMessageText.text = message;
        }
    }
}
