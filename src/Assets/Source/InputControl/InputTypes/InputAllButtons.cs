/*
 * Turns four on-screen buttons into steer and drive values for InputMaster. Steering and drive use
 * the same ramp. Each direction has its own accumulator that grows while its button is held and
 * decays after release, scaled by that button's inputSensitivity, so the values change gradually
 * instead of jumping between −1, 0 and 1. updateInput must run once per frame before getInput.
 */
using Assets.Source.InputControl.Base;
using UnityEngine;

namespace Assets.Source.InputControl.InputTypes
{
    public class InputAllButtons : BaseInput
    {

        private float inputRightSteer, inputLeftSteer;
        private float posSensSteer, negSensSteer;
        private bool isPositiveSteer, isNegativeSteer;

        private float inputRightDrive, inputLeftDrive;
        private float posSensDrive, negSensDrive;
        private bool isPositiveDrive, isNegativeDrive;

        public override void updateInput()
        {
            isUsingHorn = InputMaster.instance.hornButton.getButtonDown();

            isPositiveSteer = InputMaster.instance.steerRightButton.buttonPressed;
            isNegativeSteer = InputMaster.instance.steerLeftButton.buttonPressed;

            posSensSteer = InputMaster.instance.steerRightButton.inputSensitivity;
            negSensSteer = InputMaster.instance.steerLeftButton.inputSensitivity;

            steerInput = getSteerInput(isPositiveSteer, isNegativeSteer, posSensSteer, negSensSteer);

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

        /// <summary>
        /// Right steer counts 0 to 1 and left steer −1 to 0, and the two are summed so opposite
        /// buttons cancel. With sensitivity 2 and 0.02 s frames, holding right adds 0.04 per frame,
        /// giving 0.4 after 10 frames. Then pressing left as well adds −0.04 per frame to its own
        /// part, pulling the sum toward 0, and releasing right decays the right part by 0.04 per
        /// frame.
        /// </summary>
        private float getSteerInput(bool positive, bool negative, float posSens, float negSens)
        {
            if (positive)
            {
                inputRightSteer += Time.deltaTime * posSens;
            }
            else
            {
                inputRightSteer -= Time.deltaTime * posSens;
            }

            inputRightSteer = Mathf.Clamp01(inputRightSteer);

            if (negative)
            {
                inputLeftSteer -= Time.deltaTime * negSens;
            }
            else
            {
                inputLeftSteer += Time.deltaTime * negSens;
            }
            inputLeftSteer = Mathf.Clamp(inputLeftSteer, -1f, 0f);

            return inputRightSteer + inputLeftSteer;
        }

        /// <summary>
        /// Same ramp as getSteerInput, with gas as the positive part and brake as the negative
        /// part.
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
