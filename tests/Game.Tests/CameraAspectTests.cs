/*
 * For each aspect, builds a camera rig that stays inactive while its fields are set, then
 * activates it so the behaviour sees them. It checks the orthographic size: 7 for 4:3 (aspect
 * below 1.5) and 5 for 16:9. The single Resize item is shared by both rigs, and at the end it is
 * offset 1 on x and scaled 2 on y.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class CameraAspectTests
{
    [Fact]
    public void FourByThreeZoomsOutAndMovesTheObjectsWhileSixteenByNineOnlyZooms()
    {
        Host.Boot();
        Resize item = new GameObject("Item").AddComponent<Resize>();
        item.xOffset = 1;
        item.scaleY = 2;
        foreach (float aspect in new[] { 4f / 3, 16f / 9 })
        {
            GameObject rig = new GameObject("Rig");
            rig.SetActive(false);
            Camera camera = rig.AddComponent<Camera>();
            camera.aspect = aspect;
            CameraAspectBehaviour behaviour = rig.AddComponent<CameraAspectBehaviour>();
            behaviour.camToResize = camera;
            behaviour.toResize = new[] { item };
            behaviour.cameraZoom4_3 = 7;
            behaviour.cameraZoom16_9 = 5;
            rig.SetActive(true);
            Assert.Equal(aspect < 1.5f ? 7 : 5, camera.orthographicSize);
        }
        Assert.Equal(new Vector3(1, 0, 0), item.transform.localPosition);
        Assert.Equal(new Vector3(1, 2, 1), item.transform.localScale);
    }
}
