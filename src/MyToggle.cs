/*
 * A Toggle subclass that shows its OFF child or its ON child to match isOn, so the visible child
 * follows the toggle's value.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

    public class MyToggle : Toggle
    {
        public GameObject OFFObj;
        public GameObject ONObj;
        protected override void Awake()
        {
            base.Awake();
            // Both children must exist under Background, because .gameObject is read directly from
            // the result of each lookup.
            OFFObj = transform.FindChild("Background/OFF").gameObject;
            ONObj = transform.FindChild("Background/ON").gameObject;
            onValueChanged.AddListener(delegate (bool b) {
                if (OFFObj != null && ONObj != null) {
                    OFFObj.SetActive(!isOn);
                    ONObj.SetActive(isOn);
                }
                });
            
        }
        protected override void Start()
        {
            base.Start();
            // Start applies the starting state because the listener only runs when the value
            // changes later.
            if (OFFObj != null && ONObj != null)
            {
                OFFObj.SetActive(!isOn);
                ONObj.SetActive(isOn);
            }
        }

    }
