// Stands in for Unity's Animator: keeps its parameters (no animation is played, no event is fired by it).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public float GetFloat(string name) { return m_Floats.TryGetValue(name, out float v) ? v : 0f; }
        public void SetInteger(string name, int value) { m_Ints[name] = value; }
        public void SetBool(string name, bool value) { m_Bools[name] = value; }

        // A trigger is a bool that stays set (no state machine consumes it).
        public void SetTrigger(string name) { m_Bools[name] = true; }

        public void Play(string stateName) { }
    }
}
