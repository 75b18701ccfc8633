using System;

namespace OBTAVEL
{
    /// <summary>
    /// The full-screen blocker behind a panel: a tap on it is reported to everyone through the
    /// static OnClick, so the panel it stands behind closes.
    /// </summary>
    public class CanvasBlocker : MyCanvasBlocker
    {
        public static new event Action OnClick;

        void Awake()
        {
            base.OnClick += Clicked;
        }

        static void Clicked()
        {
            if (OnClick != null) OnClick();
        }

        /// <summary>
        /// Taps the blocker that shows, if one does.
        /// </summary>
        internal static bool TapShown()
        {
            CanvasBlocker shown = FindObjectOfType<CanvasBlocker>();
            if (shown == null || !shown.isActiveAndEnabled) return false;
            shown.OnPointerClick(null);
            return true;
        }
    }
}
