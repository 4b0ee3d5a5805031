/*
 * Attaches to a GameObject but defines no fields or methods.
 */
namespace Assets.Source.Utilities {
    using UnityEngine;

    public class FacebookHandler : MonoBehaviour {

    }
}
