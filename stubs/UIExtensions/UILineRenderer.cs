// Stand-in for Unity UI Extensions' UILineRenderer (UnityEngine.UI.Extensions): a UI graphic that
// draws a line through its points. Nothing is drawn; it keeps the points set on it.
namespace UnityEngine.UI.Extensions
{
    public class UILineRenderer : MaskableGraphic
    {
        public Vector2[] Points { get; set; } = new Vector2[0];

        /// <summary>
        /// Unity redraws the line on the next frame; here there is nothing to redraw.
        /// </summary>
        public void SetAllDirty()
        {
        }
    }
}
