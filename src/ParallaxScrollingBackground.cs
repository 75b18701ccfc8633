/*
 * Scrolls background layers sideways, each at its own fraction of a shared speed. At start, each
 * layer gets a child copy placed one tile to its left so that no gap shows. Every frame the
 * component passes deltaTime times scrollSpeed to each element in list order. Each element then
 * moves its layer and wraps its x back into the range from zero up to tileSize.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxScrollingBackground : MonoBehaviour
{
    [System.Serializable]
    public class PSBElement
    {
        public Transform layer;
        public float tileSize;
        [Range(0,1)] public float speedRatio;

        private Vector2 startPos;
        public void Start(float scrollSpeed)
        {
            startPos = layer.position;
            // Instantiate(layer, layer) clones the layer as its own child, so the copy moves with
            // it; at local x -tileSize it covers the area left of the original.
            Transform secondLayer = Instantiate(layer, layer);
            secondLayer.localPosition = new Vector3(-tileSize, secondLayer.localPosition.y, secondLayer.localPosition.z);
        }

        public void Update(float t)
        {
            // A ratio of 0 leaves the layer fixed: it is never moved or wrapped.
            if (speedRatio > 0)
            {
                layer.Translate(t * speedRatio, 0, 0);
                
                // Example with tileSize 10: x 10.3 becomes 0.3 and x -0.5 becomes 9.5, so the
                // layer jumps by whole tiles while the child copy hides the seam.
                layer.position = new Vector3(Mathf.Repeat(layer.position.x, tileSize), layer.position.y, layer.position.z);
            }
        }
    }


    public List<PSBElement> layers;
    public bool parallaxAllowed = true;
    public float scrollSpeed = 2f;

    void Start()
    {
        for (int i = 0; i < layers.Count; i++)
        {
            if (!parallaxAllowed)
            {
                // With parallax disabled, every ratio is forced to 1, so all layers move at the
                // same speed.
                layers[i].speedRatio = 1f;
            }
            layers[i].Start(scrollSpeed);
        }
    }

    void Update()
    {
        // t is the distance a ratio-1 layer moves this frame; for example, scrollSpeed 2 at 0.02 s
        // per frame gives 0.04 units.
        float t = Time.deltaTime * scrollSpeed;
        for (int i = 0; i < layers.Count; i++)
        {
            layers[i].Update(t);
        }
    }
}
