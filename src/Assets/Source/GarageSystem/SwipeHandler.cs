/*
 * Turns horizontal mouse drags into rotation about the world Y axis: updateSwipe must run each
 * frame before rotateObject, which turns the target by the pixels moved since the last frame times
 * rotationSpeed.
 */
using UnityEngine;

namespace Assets.Source.GarageSystem
{
    public class SwipeHandler
    {
        public float rotationSpeed = 0.5f;

        private float lastPointerX;
        private float swipeDelta;

        public void updateSwipe()
        {
            // Reset each frame, so rotation stops when the pointer is still or released; the press
            // frame only records the start.
            swipeDelta = 0;

            if (Input.GetMouseButtonDown(0))
            {
                lastPointerX = Input.mousePosition.x;
            }
            else if (Input.GetMouseButton(0))
            {
                swipeDelta = Input.mousePosition.x - lastPointerX;
                lastPointerX = Input.mousePosition.x;
            }
        }

        public void rotateObject(ref Transform target)
        {
            if (swipeDelta != 0)
            {
                // A 20-pixel drag at 0.5 turns the target 10 degrees.
                target.Rotate(new Vector3(0, swipeDelta * rotationSpeed, 0), Space.World);
            }
        }
    }
}
