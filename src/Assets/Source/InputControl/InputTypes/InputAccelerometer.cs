/*
 * Turns device tilt into steering, and the gas and brake buttons into a drive value, for
 * InputMaster. Steering follows the accelerometer's x axis, scaled by the settings'
 * buttonsSensitivity and smoothed over tiltDelay seconds. Drive ramps up and down over time rather
 * than jumping. updateInput must run once per frame before getInput, because the drive ramp
 * advances by Time.deltaTime on each call.
 */
using Assets.Source.InputControl.Base;
using UnityEngine;

namespace Assets.Source.InputControl.InputTypes
{
    public class InputAccelerometer : BaseInput
    {
        private float inputSteer;

        private float inputRightDrive, inputLeftDrive;
        private float posSensDrive, negSensDrive;
        private bool isPositiveDrive, isNegativeDrive;

        private float smoothedSteer = 0f;
        private float smoothSteerVel;
        private float catchUpDelay;

        public override void updateInput()
        {
            isUsingHorn = InputMaster.instance.hornButton.getButtonDown();

            steerInput = getSteerInput();

            isPositiveDrive = InputMaster.instance.gasButton.buttonPressed;
            isNegativeDrive = InputMaster.instance.brakeButton.buttonPressed;

            posSensDrive = InputMaster.instance.gasButton.inputSensitivity;
            negSensDrive = InputMaster.instance.brakeButton.inputSensitivity;

            driveInput = getDriveInput(isPositiveDrive, isNegativeDrive, posSensDrive, negSensDrive);
        }

        public override Controls getInput()
        {
            return new Controls(driveInput, steerInput, isUsingHorn);
        }

        private float getSteerInput()
        {
            catchUpDelay = DataControl.SettingsData.SettingsDataContainer.instance.tiltDelay;
            inputSteer = Input.acceleration.x * DataControl.SettingsData.SettingsDataContainer.instance.buttonsSensitivity;
            // SmoothDamp moves smoothedSteer toward the raw tilt over roughly catchUpDelay seconds
            // and keeps its velocity in smoothSteerVel, so both fields must persist between
            // frames.
            smoothedSteer = Mathf.SmoothDamp(smoothedSteer, inputSteer, ref smoothSteerVel, catchUpDelay);

            return smoothedSteer;
        }

        /// <summary>
        /// Gas and brake each keep their own accumulator. The gas part rises by deltaTime × posSens
        /// while held and falls at the same rate when released, staying within 0 to 1. The brake
        /// part mirrors this within −1 to 0. With posSens 1.5 and 0.02 s frames, gas rises 0.03 per
        /// frame and reaches 1 after 34 frames. The sum lies in −1 to 1, and holding both fully
        /// gives 0.
        /// </summary>
        private float getDriveInput(bool positive, bool negative, float posSens, float negSens)
        {
            if (positive)
            {
                inputRightDrive += Time.deltaTime * posSens;
            }
            else
            {
                inputRightDrive -= Time.deltaTime * posSens;
            }

            inputRightDrive = Mathf.Clamp01(inputRightDrive);

            if (negative)
            {
                inputLeftDrive -= Time.deltaTime * negSens;
            }
            else
            {
                inputLeftDrive += Time.deltaTime * negSens;
            }
            inputLeftDrive = Mathf.Clamp(inputLeftDrive, -1f, 0f);

            return inputRightDrive + inputLeftDrive;
        }
    }
}
