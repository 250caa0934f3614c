// Stand-in for UnityEngine.UI.ToggleGroup: at most one of its toggles is on; with allowSwitchOff false, exactly one.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField]
        private bool m_AllowSwitchOff = false;

        private readonly List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        protected virtual void Start()
        {
            EnsureValidState();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            EnsureValidState();
        }

        internal void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
                m_Toggles.Add(toggle);
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            m_Toggles.Remove(toggle);
        }

        // Turns every other toggle of the group off.
        internal void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (Toggle other in m_Toggles.ToArray())
            {
                if (other == toggle)
                    continue;
                other.Set(false, sendCallback);
            }
        }

        internal bool AnyTogglesOn()
        {
            return m_Toggles.Exists(toggle => toggle.isOn);
        }

        // With switch-off not allowed, one toggle must be on: the first one is turned on if none is.
        private void EnsureValidState()
        {
            if (!allowSwitchOff && !AnyTogglesOn() && m_Toggles.Count != 0)
            {
                m_Toggles[0].isOn = true;
                NotifyToggleOn(m_Toggles[0]);
            }
        }
    }
}
