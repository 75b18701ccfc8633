/*
 * Counts frames and, about once per second of real time, writes the frame time and frame rate into
 * a hidden on-screen text object that it creates on first use.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class ShowFps : MonoBehaviour
{
    GUIText gui;
    float updateInterval = 1.0f;

    double lastInterval;
    int frames = 0;

    public virtual void  Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    public virtual void OnDisable()
    {
        if (gui)
        {
            // The display object is created with HideAndDontSave, so it is destroyed here when the
            // component is disabled.
            DestroyImmediate(gui.gameObject);
        }
    }

    public virtual void  Update()
    {
        ++frames;

        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            if (!gui)
            {
                gui = new GameObject("FPS Display", typeof(GUIText)).GetComponent<GUIText>();
                gui.hideFlags = HideFlags.HideAndDontSave;
                gui.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                gui.pixelOffset = new Vector2(5, 55);
            }
            // Frames divided by elapsed real seconds: 50 frames in 1.02 s gives 49.02 FPS, which
            // the next line turns into 20.4 ms.
            float fps = (float)(frames / (timeNow - lastInterval));
            // Max keeps the divisor above zero.
            float ms = 1000.0f / Mathf.Max(fps, 0.00001f);
            gui.text = ms.ToString("f1") + "ms " + fps.ToString("f2") + "FPS";
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
