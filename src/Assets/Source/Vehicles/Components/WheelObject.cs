using UnityEngine;

namespace Assets.Source.Vehicles.Components
{
    public class WheelObject : MonoBehaviour
    {
        public bool inverseSpinDirection;
        public float spinFactor = 100.0f;

        private Transform _rootTransform;
        private Quaternion _rootRotation;

        public void setRootTransform(Transform root)
        {
            _rootTransform = root;
            _rootRotation = root.localRotation;
        }

        public void spinWheel(float speed)
        {
            float _angle = speed * spinFactor * Time.deltaTime;

            if (inverseSpinDirection)
            {
                _angle = -_angle;
            }

            transform.Rotate(new Vector3(_angle, 0.0f, 0.0f));
        }

        /// <summary>
        /// The root turns about its own y axis from the rotation it had when it was set, so an
        /// anchor placed with a turn keeps it.
        /// </summary>
        public void turnWheel(float angle)
        {
            _rootTransform.localRotation = _rootRotation * Quaternion.Euler(0.0f, angle, 0.0f);
        }
    }
}
