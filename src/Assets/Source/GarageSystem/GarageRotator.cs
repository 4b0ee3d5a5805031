/*
 * Spins its own game object around the world Y axis by ratationSpeed degrees per second, scaled by
 * Time.deltaTime so the rate does not depend on frame rate.
 */
using UnityEngine;

namespace Assets.Source.GarageSystem
{
    public class GarageRotator : MonoBehaviour
    {
        Transform owner;
        public float ratationSpeed = 5f;
        float time;
        Vector3 rotationDir = Vector3.zero;

        public void Start()
        {
            owner = transform;
        }
        public void Update()
        {
            autoRotate();
        }

        private void autoRotate()
        {
            time = Time.deltaTime;
            rotationDir = new Vector3(0, time * ratationSpeed, 0);

            owner.Rotate(rotationDir, Space.World);
        }
    }
}
