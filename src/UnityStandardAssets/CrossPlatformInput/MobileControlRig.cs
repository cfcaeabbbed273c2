/*
 * Activates every direct child of this object when enabled, and at Start makes sure an EventSystem
 * exists so UI controls can receive input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// Because of this attribute, OnEnable also runs in the editor, so children get activated
    /// outside play mode too.
    /// </summary>
    [ExecuteInEditMode]
    public class MobileControlRig : MonoBehaviour
    {
        void OnEnable()
        {
            CheckEnableControlRig();
        }


        void Start()
        {
            EventSystem currentEventSystem = FindObjectOfType<EventSystem>();

            // With no EventSystem in the scene, one is created along with a StandaloneInputModule.
            if (currentEventSystem == null)
            {
                var eventsystem = new GameObject("EventSystem");
                eventsystem.AddComponent<EventSystem>();
                eventsystem.AddComponent<StandaloneInputModule>();
                
            }
        }


        void CheckEnableControlRig()
        {
            // Always passes true, so the rig's children are switched on every time.
            EnableControlRig(true);
        }

        void EnableControlRig(bool enabled)
        {
            // Iterating a Transform visits only direct children, not deeper descendants.
            foreach (Transform t in transform)
            {
				t.gameObject.SetActive(enabled);
            }
        }
    }
}
