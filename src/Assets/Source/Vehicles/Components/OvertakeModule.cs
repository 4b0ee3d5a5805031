/*
 * Reports a close overtake. When a collider tagged as the player enters this object's trigger, it
 * raises the static onCloseOvertake with overtakeScore, or logs a warning if no one listens.
 */
using Assets.Source.DataControl.Components;
using UnityEngine;

namespace Assets.Source.Vehicles.Components
{
    public class OvertakeModule : MonoBehaviour
    {
        public static event onOvertake onCloseOvertake;

        public int overtakeScore = 50;

        /// <summary>
        /// This fires on each trigger entry, so leaving and entering again scores again.
        /// </summary>
        public void OnTriggerEnter(Collider other)
        {
            if (other.tag == Constants.TAG_PLAYER)
            {
                this.sendCloseOvertake();
            }
        }

        private void sendCloseOvertake()
        {
            if (OvertakeModule.onCloseOvertake != null)
            {
                OvertakeModule.onCloseOvertake(this.overtakeScore);
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onCloseOvertake'");
            }
        }
    }
}
