using System;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Watches the keys that listeners asked for, and always Escape, the phone's back key, on an
    /// object kept across scenes that is made when the first listener comes; each press is
    /// reported to OnKeyPressed. While a canvas blocker shows, the back key taps it instead, so it
    /// closes the panel the blocker stands behind.
    /// </summary>
    public class KeyListener : MonoBehaviour
    {
        static KeyListener instance;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> { KeyCode.Escape };
        static event Action<KeyCode> pressed;

        public static event Action<KeyCode> OnKeyPressed
        {
            add
            {
                Listen();
                pressed += value;
            }
            remove { pressed -= value; }
        }

        /// <summary>
        /// Watches the key too and adds the handler to OnKeyPressed.
        /// </summary>
        public static void AddKey(KeyCode key, Action<KeyCode> handler)
        {
            keys.Add(key);
            OnKeyPressed += handler;
        }

        static void Listen()
        {
            if (instance != null) return;
            GameObject holder = new GameObject("KeyListener");
            DontDestroyOnLoad(holder);
            instance = holder.AddComponent<KeyListener>();
        }

        void Update()
        {
            foreach (KeyCode key in keys)
            {
                if (!Input.GetKeyDown(key)) continue;
                if (key == KeyCode.Escape && CanvasBlocker.TapShown()) continue;
                if (pressed != null) pressed(key);
            }
        }
    }
}
