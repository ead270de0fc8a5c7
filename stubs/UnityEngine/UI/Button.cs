// Stands in for Unity's UI: a button whose onClick calls the methods wired to it.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent
        {
            [Serializable]
            public class PersistentCall
            {
                public Object target;
                public string methodName;
            }

            [SerializeField] List<PersistentCall> m_Calls = new List<PersistentCall>();

            /// <summary>Not part of Unity's API: wires a method by name, as the inspector does; it is kept in copies.</summary>
            public void AddPersistentListener(Object target, string methodName) { m_Calls.Add(new PersistentCall { target = target, methodName = methodName }); }

            public void Invoke()
            {
                foreach (PersistentCall call in m_Calls.ToArray())
                    if (call.target)
                    {
                        try { call.target.GetType().GetMethod(call.methodName).Invoke(call.target, null); }
                        catch (System.Reflection.TargetInvocationException e) { Engine.LogException(e.InnerException); }
                    }
            }
        }

        [field: SerializeField] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}
