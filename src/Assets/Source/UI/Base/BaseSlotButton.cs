/*
 * Base for buttons that send a selection. Awake hooks the Button on the same object to
 * sendSelectionData with whatever selectionData holds at click time. The array overloads do
 * nothing unless overridden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI.Base
{
    public abstract class BaseSlotButton : MonoBehaviour
    {
        public object selectionData;
        public object[] selectionDatas;

        public void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() =>
            {
                sendSelectionData(selectionData);
            });
        }

        public abstract void initializeButton(object initData);

        public virtual void initializeButton(object[] initDatas)
        {

        }

        protected abstract void sendSelectionData(object param);

        protected virtual void sendSelectionData(object[] args)
        {

        }
    }
}
