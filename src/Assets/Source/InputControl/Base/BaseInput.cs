/*
 * Defines the per-frame input contract: a source refreshes its drive, steer and horn state in
 * updateInput and reports it through getInput.
 */
using Assets.Source.GarageSystem.Components;
using Assets.Source.Utilities;
using Assets.Source.InputSystem.Components;
using UnityEngine;

namespace Assets.Source.InputControl.Base
{
    /// <summary>
    /// Value type, so each Controls stored in InputMaster.control is a copy that later input
    /// updates do not change.
    /// </summary>
    public struct Controls
    {
        public float driveInput;
        public float steerInput;
        public bool isUsingHorn;

        public Controls(float driveInput, float steerInput, bool isUsingHorn)
        {
            this.driveInput = driveInput;
            this.steerInput = steerInput;
            this.isUsingHorn = isUsingHorn;
        }
    }

    public abstract class BaseInput
    {
        protected float driveInput;
        protected float steerInput;

        protected bool isUsingHorn;
        public abstract void updateInput();
        public abstract Controls getInput();
    }
}
