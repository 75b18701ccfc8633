// The CatScene1 cutscene as its scene file would make it: a PlayableDirector that plays the
// cutscene's timeline on start, with a DalmeRa sound track holding a clip of each kind (a sound
// clip and a sound by name); the camera's image effects (colour ramp, grayscale, sepia, twirl),
// each with its shader; and the water background with its 2DxFX water material.
using DalmeRa;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

public static class CatScene1Scene
{
    public static void Build()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        Texture ramp = new Texture { name = "GrayscaleRamp" };
        ColorCorrectionEffect colour = Effect<ColorCorrectionEffect>(camera, "Hidden/Color Correction Effect");
        colour.textureRamp = ramp;
        GrayscaleEffect gray = Effect<GrayscaleEffect>(camera, "Hidden/Grayscale Effect");
        gray.textureRamp = ramp;
        gray.rampOffset = -0.1f;
        Effect<SepiaToneEffect>(camera, "Hidden/Sepiatone Effect");
        Effect<TwirlEffect>(camera, "Hidden/Twirt Effect").angle = 30;

        GameObject water = new GameObject("Water");
        water.AddComponent<SpriteRenderer>();
        water.AddComponent<_2dxFX_WaterAndBackgroundDeluxe>()._Alpha = 0.8f;

        TimelineAsset timeline = ScriptableObject.CreateInstance<TimelineAsset>();
        timeline.name = "CatScene1";
        AudioPlayTrack track = timeline.CreateTrack<AudioPlayTrack>(null, "Sounds");
        TimelineClip whoosh = track.CreateClip<AudioPlayName>();
        whoosh.start = 0.5f;
        ((AudioPlayName)whoosh.asset).soundName = "WHOOSH";
        TimelineClip hero = track.CreateClip<AudioPlayClip>();
        hero.start = 2;
        hero.duration = 2;
        ((AudioPlayClip)hero.asset).clip = Resources.Load<AudioClip>("show_hero");
        new GameObject("Cutscene").AddComponent<PlayableDirector>().playableAsset = timeline;
    }

    static T Effect<T>(GameObject camera, string shader) where T : ImageEffectBase
    {
        T effect = camera.AddComponent<T>();
        effect.shader = Shader.Find(shader);
        return effect;
    }
}
