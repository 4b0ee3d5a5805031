/*
 * Mirrors the attached camera's image left to right by scaling x in its projection matrix by -1
 * once in Start, after caching components through CustomMono in Awake.
 */
namespace Assets.Source.Utilities {

    using UnityEngine;

    [RequireComponent(typeof(Camera))]
    public class CameraProjection : CustomMono {

        private Camera _cam;

        public void Awake() {
            initializeCustomMono();
        }

        public void Start() {
            if(!GetComponent<Camera>()) {
                Debug.LogError("Camera component is null");
            }
            _cam = GetComponent<Camera>();
            Matrix4x4 mat = _cam.projectionMatrix;
            mat *= Matrix4x4.Scale(new Vector3(-1, 1, 1));
            _cam.projectionMatrix = mat;
        }
    }
}
