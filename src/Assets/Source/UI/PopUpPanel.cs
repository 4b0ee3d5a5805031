/*
 * Fills a purchase confirmation message from the spec object passed to setPanelData, storing paint
 * or wheel specs in the matching field and showing that item's price in the text.
 */
using Assets.Source.UI.Base;
using Assets.Source.DataControl.CarsData.Components;
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.DataControl.VehiclesData;

namespace Assets.Source.UI
{
    /// <summary>
    /// This class holds the pop up win panel stuff.
    /// </summary>
    public class PopUpPanel : BasePanel
    {

        public CarSpecifications carDataSlot;
        public WheelSpecifications wheelDataSlot;
        public PaintSpecifications paintDataSlot;
        public ushort itemPrice;

        public Button confirmButton;
        public Text popUpMessageText;
        private string message = string.Empty;

        public void setPanelData(object args)
        {
            // These are two separate checks rather than else-if; an argument of neither type
            // leaves the fields and the text as they were.
            if (args is PaintSpecifications)
            {
                paintDataSlot = (PaintSpecifications)args;
                message = string.Format("Do you really want to buy paint for {0}?!", paintDataSlot.price);
                popUpMessageText.text = message;

            }

            if (args is WheelSpecifications)
            {
                wheelDataSlot = (WheelSpecifications)args;
                message = string.Format("Do you really want to buy wheels for {0}?!", wheelDataSlot.price);
                popUpMessageText.text = message;
            }
        }
    }
}
