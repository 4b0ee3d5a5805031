/*
 * Component exposing one on-screen control layout's buttons; InputMaster instantiates the layout
 * and copies these references into its own fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Assets.Source.InputSystem.Components;
using Assets.Source.Utilities;

namespace Assets.Source.InputControl.Base
{
    public class BaseControlsContainer : CustomMono
    {
        public UIButton steerLeftButton;
        public UIButton steerRightButton;

        public UIButton gasButton;
        public UIButton brakeButton;

        public UIButton hornButton;
    }
}
