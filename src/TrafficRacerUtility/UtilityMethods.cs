/*
 * Static conversions for vehicle code: wheel and rigidbody speeds, wheel and motor RPM, linear
 * range mapping, and the wheel RPM for a given speed, plus a reflection helper that collects a
 * component's property values of one type.
 */
namespace TrafficRacerUtility {
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    public static class UtilityMethods {

        public static float getCurveValue(AnimationCurve _curve, float _t) {
            return _curve.Evaluate(_t);
        }

        /// <summary>
        /// For component U on gObj, reads every public property whose type is serializable and
        /// keeps the values that are of type T, skipping values already in the list, so equal
        /// values appear once, in property order.
        /// </summary>
        public static List<T> getSerializedProperties<T, U>(GameObject gObj) {

            Type type = typeof(U);
            U component = gObj.GetComponent<U>();
            PropertyInfo[] infos = type.GetProperties();

            List<T> list = new List<T>();

            foreach(PropertyInfo prop in infos) {
                if(prop.PropertyType.IsSerializable) {
                    T var;
                    object obj = prop.GetValue(component, null);
                    if(obj is T) {
                        var = (T)obj;
                        if(!list.Contains(var)) {
                            list.Add(var);
                        }
                    }
                }
            }

            return list;
        }

        public static float getCurrentSpeed(WheelCollider wheelCollider) {
            // Takes 6 times the radius as metres per turn: radius 0.5 and 1000 rpm give
            // 6*0.5*1000*60/1000 = 180, rounded to a whole number.
            float vehicleSpeed =  (6 * wheelCollider.radius * wheelCollider.rpm * 60) / 1000;
            vehicleSpeed = Mathf.Round(vehicleSpeed);

            return vehicleSpeed;

        }

        public static float getCurrentSpeed(Rigidbody rBody, bool isMpH) {
            // Example: 10 m/s returns 36 km/h, or 22.37 mph when isMpH is true.
            float mpS = rBody.velocity.magnitude; //m/s (Meter Per Second)
            float kpH = mpS * 3.6f; //Km/h (Kilometer Per Hour)
            float mpH = mpS * 2.237f; //mph (Mile Per Hour)

            if(isMpH) {
                return mpH;
            } else {
                return kpH;
            }
        }

        public static float getCurrentRPM(WheelCollider wheelCollider) {
            return wheelCollider.rpm;
        }

        public static float getCurrentRPM(WheelCollider leftWheelCollider, WheelCollider rightWheelCollider, float gearRatio) {
            float leftWheelRPM = leftWheelCollider.rpm;
            float rightWheelRPM = rightWheelCollider.rpm;

            // Left 100 and right 200 rpm average to 150; with gearRatio 3.5 the result is 525.
            float AverageWheelRPM = (leftWheelRPM + rightWheelRPM) / 2;

            float MotorRPM = AverageWheelRPM * gearRatio;

            return MotorRPM;
        }

        public static float getMappedValue(float val_x, float val_x_min, float val_x_max) {
            // Example with range 0 to 10: 5 maps to 0.5, and 15 maps to 1.5 before clamping to 1.
            float _result = ((val_x - val_x_min) / (val_x_max - val_x_min)) * (1 - 0) + 0;

            return Mathf.Clamp(_result, 0f, 1f);
        }

        public static float getMappedValue(float val_x, float val_x_min, float val_x_max, float val_y_min, float val_y_max) {
            // Unclamped: 15 in 0..10 mapped onto 100..200 gives 250.
            float _result = ((val_x - val_x_min) / (val_x_max - val_x_min)) * (val_y_max - val_y_min) + val_y_min;

            return _result;
        }

        public static float calculateRealisticRPM(WheelCollider _wheel, float _currentSpeedKPh) {

            double _currentSpeedMpH = _currentSpeedKPh;
            double _currentSpeedCmpH;
            double _wheelCirc;
            double _wheelRpm;

            // Converts km/h to cm per hour, then to cm per minute, and divides by the
            // circumference in cm: 36 km/h on a 0.5 m wheel gives 3,600,000 / 60 / 314.16, about
            // 191 rpm.
            _currentSpeedCmpH = (_currentSpeedMpH * 1000) * 100;
            _wheelCirc = (_wheel.radius * 100) * (2 * (double)Mathf.PI);
            _wheelRpm = _currentSpeedCmpH / 60 / _wheelCirc;

            return (float)_wheelRpm;
        }

        public static float getMaximalRPM(WheelCollider _wheel, float _maximalSpeed) {

            double _maximalSpeedMpH = _maximalSpeed;
            double _maximalSpeedCmpH;
            double _wheelCirc;
            double _maximalWheelRPM;

            // The same conversion as calculateRealisticRPM, applied to the top speed.
            _maximalSpeedCmpH = (_maximalSpeedMpH * 1000) * 100;
            _wheelCirc = (_wheel.radius * 100) * (2 * (double)Mathf.PI);
            _maximalWheelRPM = _maximalSpeedCmpH / 60 / _wheelCirc;

            return (float)_maximalWheelRPM;
        }

        public static void initializeColldier() {
        }
    }

}
