/*
 * Small static helpers: a curve lookup, a random sign of plus or minus one, and an approximate
 * vector equality test.
 */
namespace TrafficRacerUtility {
    using UnityEngine;

    public static class HelperMethods {

        public static float getCurveValue(AnimationCurve _curve, float _t) {
            return _curve.Evaluate(_t);
        }

        public static int getRandomSign() {
            float signSetter = Random.Range(-10f, 10f);
            // A draw of exactly zero also gives -1.
            if(signSetter > 0) {
                return 1;
            } else if(signSetter < 0) {
                return -1;
            } else {
                return -1;
            }
        }
        public static bool Vector3Equal(Vector3 a, Vector3 b) {
            // A squared distance under 0.0001 means points closer than 0.01 units count as equal.
            return Vector3.SqrMagnitude(a - b) < 0.0001f;
        }
    }
}
