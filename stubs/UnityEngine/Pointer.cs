// The stand-in's finger, as Unity's EventSystem and its mouse events would serve it: from the
// pointer state that the host sets, once a frame before the scripts' Update, it sends the UI
// handlers (down, up, click, begin drag, drag, end drag, drop) to the UI object under the finger,
// and OnMouseDown, OnMouseDrag, OnMouseUp and OnMouseUpAsButton to the scripts of the collider
// under it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace StandIn
{
    internal static class Pointer
    {
        const float drag_threshold = 10f;

        static bool was_pressed;
        static Vector2 press_position, last_position;
        static GameObject pressed_ui, click_handler, drag_handler, pressed_collider;
        static bool dragging;

        internal static void Reset()
        {
            was_pressed = dragging = false;
            pressed_ui = click_handler = drag_handler = pressed_collider = null;
        }

        internal static Vector3 ToWorld(Vector2 screen)
        {
            Camera camera = Camera.main;
            return camera == null ? (Vector3)screen : camera.ScreenToWorldPoint(screen);
        }

        /// <summary>
        /// A root canvas is a screen-space overlay: its rect spans the screen, whatever the camera
        /// does. The point of the canvas under a screen point, in world units.
        /// </summary>
        internal static Vector3 OnCanvas(RectTransform canvas, Vector2 screen)
        {
            Rect r = canvas.rect;
            return canvas.TransformPoint(new Vector3(r.x + r.width * screen.x / Screen.width, r.y + r.height * screen.y / Screen.height, 0));
        }

        /// <summary>
        /// The screen point over a world point of a root canvas.
        /// </summary>
        internal static Vector3 ScreenOf(RectTransform canvas, Vector3 world)
        {
            Vector3 local = canvas.InverseTransformPoint(world);
            Rect r = canvas.rect;
            return new Vector3((local.x - r.x) / r.width * Screen.width, (local.y - r.y) / r.height * Screen.height, 0);
        }

        /// <summary>
        /// The UI objects under a screen point, the topmost first: those with a raycast target
        /// graphic under an active canvas and inside the RectMask2Ds over them, drawn later (lower in
        /// the hierarchy) on top.
        /// </summary>
        internal static List<GameObject> UIHits(Vector2 screen)
        {
            List<GameObject> hits = new List<GameObject>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Canvas canvas = go.GetComponent<Canvas>();
                if (canvas == null || !canvas.isActiveAndEnabled || go.transform.parent != null) continue;
                Collect(go, OnCanvas((RectTransform)go.transform, screen), hits);
            }
            hits.Reverse();
            return hits;
        }

        static void Collect(GameObject go, Vector3 world, List<GameObject> hits)
        {
            if (!go.activeInHierarchy) return;
            if (go.GetComponent<UnityEngine.UI.RectMask2D>() != null && !((RectTransform)go.transform).Contains(world)) return;
            foreach (Component c in go.components)
            {
                if (c is UnityEngine.UI.Graphic g && g.enabled && g.raycastTarget && ((RectTransform)go.transform).Contains(world))
                {
                    hits.Add(go);
                    break;
                }
            }
            foreach (Transform child in go.transform) Collect(child.gameObject, world, hits);
        }

        /// <summary>
        /// The collider under a screen point nearest the camera, 2D or 3D.
        /// </summary>
        static GameObject ColliderAt(Vector2 screen)
        {
            Vector3 world = ToWorld(screen);
            List<Collider2D> flat = Physics2D.At(world);
            GameObject best = flat.Count > 0 ? flat[0].gameObject : null;
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy || (best != null && go.transform.position.z >= best.transform.position.z)) continue;
                Collider collider = go.GetComponent<Collider>();
                if (collider != null && collider.enabled && collider.Holds(new Vector3(world.x, world.y, go.transform.position.z))) best = go;
            }
            return best;
        }

        /// <summary>
        /// The object, from the hit one up through its parents, that has a handler of that kind.
        /// </summary>
        static GameObject Handler<T>(GameObject hit)
        {
            for (Transform t = hit?.transform; t != null; t = t.parent)
            {
                if (t.gameObject.GetComponent<T>() != null) return t.gameObject;
            }
            return null;
        }

        static void Execute<T>(GameObject target, Vector2 position, Action<T, PointerEventData> handle)
        {
            if (target == null) return;
            PointerEventData data = new PointerEventData(EventSystem.current) { position = position };
            foreach (Component c in target.components.ToArray())
            {
                if (!(c is T handler) || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
                try
                {
                    handle(handler, data);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static GameObject Top(Vector2 position)
        {
            List<GameObject> hits = UIHits(position);
            if (hits.Count > 0) return hits[0];
            // Where no UI object is, a Physics2DRaycaster on the camera finds the 2D colliders: the
            // one whose sprite is drawn on top (highest sorting order), else the nearest.
            Physics2DRaycaster raycaster = Camera.main == null ? null : Camera.main.GetComponent<Physics2DRaycaster>();
            if (raycaster == null || !raycaster.isActiveAndEnabled) return null;
            GameObject top = null;
            int order = int.MinValue;
            foreach (Collider2D c in Physics2D.At(ToWorld(position), raycaster.eventMask))
            {
                Renderer renderer = c.GetComponent<Renderer>();
                if ((renderer == null ? 0 : renderer.sortingOrder) > order) (top, order) = (c.gameObject, renderer == null ? 0 : renderer.sortingOrder);
            }
            return top;
        }

        internal static void Update()
        {
            bool pressed = Input.buttons[0];
            Vector2 position = Input.mouse_position;
            if (pressed && !was_pressed) Down(position);
            else if (pressed && was_pressed) Move(position);
            else if (!pressed && was_pressed) Up(position);
            was_pressed = pressed;
            last_position = position;
        }

        static void Down(Vector2 position)
        {
            press_position = position;
            dragging = false;
            GameObject hit = Top(position);
            pressed_ui = Handler<IPointerDownHandler>(hit);
            click_handler = Handler<IPointerClickHandler>(hit);
            drag_handler = Handler<IDragHandler>(hit);
            Execute<IPointerDownHandler>(pressed_ui, position, (h, d) => h.OnPointerDown(d));
            pressed_collider = ColliderAt(position);
            if (pressed_collider != null) Engine.Message(pressed_collider, "OnMouseDown");
        }

        static void Move(Vector2 position)
        {
            if (!dragging && drag_handler != null && Vector2.Distance(position, press_position) >= drag_threshold)
            {
                dragging = true;
                Execute<IBeginDragHandler>(Handler<IBeginDragHandler>(drag_handler), position, (h, d) => h.OnBeginDrag(d));
            }
            if (dragging && Vector2.Distance(position, last_position) > 0) Execute<IDragHandler>(drag_handler, position, (h, d) => h.OnDrag(d));
            if (pressed_collider != null) Engine.Message(pressed_collider, "OnMouseDrag");
        }

        static void Up(Vector2 position)
        {
            GameObject hit = Top(position);
            Execute<IPointerUpHandler>(pressed_ui, position, (h, d) => h.OnPointerUp(d));
            if (click_handler != null && Handler<IPointerClickHandler>(hit) == click_handler && !dragging)
            {
                Execute<IPointerClickHandler>(click_handler, position, (h, d) => h.OnPointerClick(d));
            }
            if (dragging)
            {
                Execute<IDropHandler>(Handler<IDropHandler>(hit), position, (h, d) => h.OnDrop(d));
                Execute<IEndDragHandler>(Handler<IEndDragHandler>(drag_handler), position, (h, d) => h.OnEndDrag(d));
            }
            if (pressed_collider != null)
            {
                Engine.Message(pressed_collider, "OnMouseUp");
                if (ColliderAt(position) == pressed_collider) Engine.Message(pressed_collider, "OnMouseUpAsButton");
            }
            pressed_ui = click_handler = drag_handler = pressed_collider = null;
            dragging = false;
        }
    }
}
