/*
 * Base behaviour that caches this object's GameObject, Transform and, when they are present, its
 * Rigidbody and BoxCollider in public fields; subclasses call initializeCustomMono, as
 * CameraProjection does in Awake, before reading them.
 */
namespace Assets.Source.Utilities {

    using UnityEngine;

    public class CustomMono : MonoBehaviour {

        [HideInInspector]
        public GameObject cGameObject;
        [HideInInspector]
        public Transform cTransform;
        [HideInInspector]
        public Rigidbody cRigidBody;
        [HideInInspector]
        public BoxCollider cBoxCollider;

        public void initializeCustomMono() {
            cGameObject = this.gameObject;
            cTransform = cGameObject.GetComponent<Transform>();

            // A missing component leaves the matching field null.
            if(cGameObject.GetComponent<Rigidbody>()) {
                cRigidBody = cGameObject.GetComponent<Rigidbody>();
            }

            if(cGameObject.GetComponent<BoxCollider>()) {
                cBoxCollider = cGameObject.GetComponent<BoxCollider>();
            }
        }
    }
}
