/*
 * Button-mode control layout whose Awake calls initializeCustomMono.
 */
using Assets.Source.InputControl.Base;
using UnityEngine;

namespace Assets.Source.InputControl.Components
{
    public class ButtonsControls : BaseControlsContainer
    {

        public void Awake()
        {
            initializeCustomMono();
        }
    }
}
