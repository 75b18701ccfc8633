// Stand-in for EasyTouch 4 (Hedgehog Team): the EasyTouch manager's settings and one-finger
// gesture events, Gesture and BaseFinger, as src uses them. No scene object is needed: once a
// frame, right after the Pointer has read the host's input and before FixedUpdate and Update, the
// finger (mouse button 0 and the mouse position; the engine has no multi-touch) is compared with
// the frame before and the gestures are raised as EasyTouch raises them for one finger.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using StandIn;
using UnityEngine;

/// <summary>
/// What EasyTouch knows of a finger.
/// </summary>
public class BaseFinger
{
    /// <summary>
    /// The finger's screen position in pixels.
    /// </summary>
    public Vector2 position;

    /// <summary>
    /// The object of the enabled collider under the finger (2D first, then 3D, the one nearest the
    /// camera), or null; during a drag, the object the drag started on.
    /// </summary>
    public GameObject pickedObject;
}

/// <summary>
/// One gesture event's data.
/// </summary>
public class Gesture : BaseFinger
{
    /// <summary>
    /// The direction: from the start of the touch to its end for On_SwipeEnd and On_DragEnd, of
    /// this frame's movement for On_Swipe, On_Drag and On_TouchDown; None for the others.
    /// </summary>
    public EasyTouch.SwipeDirection swipe;

    /// <summary>
    /// The world point under the finger at z units in front of the main camera.
    /// </summary>
    public Vector3 GetTouchToWorldPoint(float z)
    {
        Camera camera = Camera.main;
        if (camera == null) return new Vector3(position.x, position.y, z);
        return camera.ScreenToWorldPoint(new Vector3(position.x, position.y, z));
    }

    /// <summary>
    /// The world point under the finger as deep in front of the main camera as position3D is (a
    /// Vector2 argument is the point at z 0, as in Unity).
    /// </summary>
    public Vector3 GetTouchToWorldPoint(Vector3 position3D)
    {
        Camera camera = Camera.main;
        if (camera == null) return new Vector3(position.x, position.y, position3D.z);
        return GetTouchToWorldPoint(camera.transform.InverseTransformPoint(position3D).z);
    }
}

/// <summary>
/// The gesture manager. One finger, with these rules: a touch that has moved less than
/// drag_threshold pixels from where it went down is a tap; past it, it becomes a drag when an
/// object is picked under the finger, else a swipe, until it is lifted. A tap lifted within
/// tap_time seconds of real time is a simple tap (raised at once: no double tap is detected,
/// whatever doubleTapDetection says).
/// </summary>
public class EasyTouch
{
    const float drag_threshold = 10f, tap_time = 0.3f;

    public delegate void TouchStartHandler(Gesture gesture);

    /// <summary>
    /// What the finger is doing: None (up), Acquisition (down, still a possible tap), Drag, Swipe.
    /// </summary>
    public enum GestureType
    {
        None,
        Acquisition,
        Drag,
        Swipe
    }

    public enum SwipeDirection
    {
        None,
        Left,
        Right,
        Up,
        Down,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight,
        Other
    }

    public enum DoubleTapDetection
    {
        BySystem,
        ByTime
    }

    /// <summary>
    /// The finger went down (before that frame's On_TouchDown).
    /// </summary>
    public static event TouchStartHandler On_TouchStart;

    /// <summary>
    /// Every frame the finger is down, the first included, after that frame's other gestures.
    /// </summary>
    public static event Action<Gesture> On_TouchDown;

    /// <summary>
    /// The finger was lifted, after that frame's other gestures.
    /// </summary>
    public static event Action<Gesture> On_TouchUp;

    public static event Action<Gesture> On_SimpleTap;

    /// <summary>
    /// On_DragStart and On_SwipeStart come in the frame the finger passes the threshold, On_Drag
    /// and On_Swipe in that frame and every frame after while it is down, On_DragEnd and
    /// On_SwipeEnd in the frame it is lifted.
    /// </summary>
    public static event Action<Gesture> On_DragStart, On_Drag, On_DragEnd, On_SwipeStart, On_Swipe, On_SwipeEnd;

    /// <summary>
    /// Kept; the stand-in detects no double tap.
    /// </summary>
    public DoubleTapDetection doubleTapDetection = DoubleTapDetection.BySystem;

    /// <summary>
    /// Kept; the stand-in detects no double tap.
    /// </summary>
    public float doubleTapTime = 0.3f;

    /// <summary>
    /// How near (the cosine of the angle) a swipe must lie to a direction to take its name.
    /// </summary>
    public float swipeTolerance = 0.85f;

    static GestureType phase = GestureType.None;
    static Vector2 start_position, last_position;
    static float start_time;
    static GameObject picked;

    static EasyTouch()
    {
        Engine.InputRead += Read;
        Engine.Booted += () =>
        {
            instance = new EasyTouch();
            phase = GestureType.None;
            picked = null;
        };
    }

    /// <summary>
    /// Starts reading the finger when the stand-ins load, so that no press is missed.
    /// </summary>
#pragma warning disable CA2255
    [ModuleInitializer]
#pragma warning restore CA2255
    internal static void Load()
    {
        RuntimeHelpers.RunClassConstructor(typeof(EasyTouch).TypeHandle);
    }

    /// <summary>
    /// The settings: one for the run, as if on a kept object; a boot makes it anew.
    /// </summary>
    public static EasyTouch instance { get; private set; } = new EasyTouch();

    static void Read()
    {
        bool pressed = Input.buttons[0];
        Vector2 position = Input.mouse_position;
        if (pressed && phase == GestureType.None) Down(position);
        else if (pressed) Held(position);
        else if (phase != GestureType.None) Up(position);
    }

    static void Down(Vector2 position)
    {
        phase = GestureType.Acquisition;
        start_position = last_position = position;
        start_time = Time.realtimeSinceStartup;
        picked = Pick(position);
        TouchStartHandler start = On_TouchStart;
        Raise(start == null ? null : new Action<Gesture>(start), Make(position, SwipeDirection.None));
        Raise(On_TouchDown, Make(position, SwipeDirection.None));
    }

    static void Held(Vector2 position)
    {
        if (phase != GestureType.Drag) picked = Pick(position);
        Vector2 delta = position - last_position;
        last_position = position;
        if (phase == GestureType.Acquisition && Vector2.Distance(position, start_position) >= drag_threshold)
        {
            phase = picked != null ? GestureType.Drag : GestureType.Swipe;
            Raise(phase == GestureType.Drag ? On_DragStart : On_SwipeStart, Make(position, SwipeDirection.None));
        }
        SwipeDirection swipe = Direction(delta);
        if (phase == GestureType.Drag) Raise(On_Drag, Make(position, swipe));
        else if (phase == GestureType.Swipe) Raise(On_Swipe, Make(position, swipe));
        Raise(On_TouchDown, Make(position, swipe));
    }

    static void Up(Vector2 position)
    {
        GestureType was = phase;
        phase = GestureType.None;
        if (was != GestureType.Drag) picked = Pick(position);
        SwipeDirection swipe = Direction(position - start_position);
        if (was == GestureType.Drag) Raise(On_DragEnd, Make(position, swipe));
        else if (was == GestureType.Swipe) Raise(On_SwipeEnd, Make(position, swipe));
        else if (Time.realtimeSinceStartup - start_time < tap_time && Vector2.Distance(position, start_position) < drag_threshold)
        {
            Raise(On_SimpleTap, Make(position, SwipeDirection.None));
        }
        Raise(On_TouchUp, Make(position, SwipeDirection.None));
        picked = null;
    }

    static Gesture Make(Vector2 position, SwipeDirection swipe)
    {
        return new Gesture { position = position, pickedObject = picked, swipe = swipe };
    }

    /// <summary>
    /// Calls the handlers; an exception is logged, as Unity logs one thrown in an Update, and the
    /// handlers after the one that threw miss the event.
    /// </summary>
    static void Raise(Action<Gesture> handlers, Gesture gesture)
    {
        if (handlers == null) return;
        try
        {
            handlers(gesture);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// EasyTouch's rule: the first of Up, Down, Right, Left, UpRight, DownRight, UpLeft, DownLeft
    /// whose direction lies within swipeTolerance (a cosine) of the movement; Other if none (no
    /// movement).
    /// </summary>
    static SwipeDirection Direction(Vector2 move)
    {
        float length = Mathf.Sqrt(move.x * move.x + move.y * move.y);
        if (length == 0) return SwipeDirection.Other;
        float x = move.x / length, y = move.y / length, diagonal = Mathf.Sqrt(0.5f);
        float tolerance = instance.swipeTolerance;
        if (y >= tolerance) return SwipeDirection.Up;
        if (-y >= tolerance) return SwipeDirection.Down;
        if (x >= tolerance) return SwipeDirection.Right;
        if (-x >= tolerance) return SwipeDirection.Left;
        if ((x + y) * diagonal >= tolerance) return SwipeDirection.UpRight;
        if ((x - y) * diagonal >= tolerance) return SwipeDirection.DownRight;
        if ((y - x) * diagonal >= tolerance) return SwipeDirection.UpLeft;
        if (-(x + y) * diagonal >= tolerance) return SwipeDirection.DownLeft;
        return SwipeDirection.Other;
    }

    /// <summary>
    /// The object of the enabled collider under a screen point: the nearest 2D one, else the
    /// nearest 3D one (least z), else null.
    /// </summary>
    static GameObject Pick(Vector2 screen)
    {
        Camera camera = Camera.main;
        Vector3 world = camera == null ? (Vector3)screen : camera.ScreenToWorldPoint(screen);
        List<Collider2D> flat = Physics2D.At(world);
        if (flat.Count > 0) return flat[0].gameObject;
        GameObject best = null;
        foreach (GameObject go in Engine.objects)
        {
            if (!go.activeInHierarchy || (best != null && go.transform.position.z >= best.transform.position.z)) continue;
            foreach (Component c in go.components)
            {
                if (c is Collider collider && collider.enabled && collider.Holds(new Vector3(world.x, world.y, go.transform.position.z)))
                {
                    best = go;
                    break;
                }
            }
        }
        return best;
    }
}
