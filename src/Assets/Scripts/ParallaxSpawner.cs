/*
 * Keeps three lists of parallax layers in parallaxBackground supplied with tiles. On each physics
 * step it reads the local x of each list's last layer. When that x has reached the shared
 * threshold, it clones that list's template, puts the clone under parallaxBackground, and offsets
 * it from the template. The clone then becomes the new template and is appended to the list. From
 * the second step on, every spawn also destroys and removes the list's oldest layer, so each list
 * keeps a constant length.
 */
using UnityEngine;

public class ParallaxSpawner : MonoBehaviour
{
    public ParallaxLayer Parallax0;
    public ParallaxLayer Parallax1;
    public ParallaxLayer Parallax2;
    public ParallaxBackground parallaxBackground;
    public Camera CameraX;
    /// <summary>
    /// Set true at the end of the first FixedUpdate, so only spawns made in that first step add
    /// layers without removing the oldest.
    /// </summary>
    bool spawnedOnce = false;
    float spawnDistance0;
    float spawnDistance1;
    float spawnDistance2;
    public float spawnLocation;

    void FixedUpdate()
    {
        // Zero means the thresholds are unset. All three are taken from the starting local x of
        // list 1's last layer, so they are fixed after the first step unless that x is itself 0.
        if (spawnDistance1 == 0)
        {
            spawnDistance0 = spawnDistance1 = spawnDistance2 = parallaxBackground.parallaxLayers1[parallaxBackground.parallaxLayers1.Count - 1].transform.localPosition.x;
        }

        // Indexing Count - 1 requires every list to hold at least one layer before the first
        // physics step.
        float parallax0lastPos = parallaxBackground.parallaxLayers0[parallaxBackground.parallaxLayers0.Count - 1].transform.localPosition.x;

        if (parallax0lastPos <= spawnDistance0)
        {
            ParallaxLayer newlySpawnedLayer = (ParallaxLayer)Instantiate(Parallax0);
            newlySpawnedLayer.transform.SetParent(parallaxBackground.transform);
            newlySpawnedLayer.transform.localScale = new Vector3(Parallax0.transform.localScale.x, Parallax0.transform.localScale.y, Parallax0.transform.localScale.z);
            // The offset is spawnLocation times the square of the template's x scale. Template at
            // x = 10, scale x = 2 and spawnLocation = 5 gives 10 + 5 * 2 * 2 = 30.
            newlySpawnedLayer.transform.position = new Vector3(Parallax0.transform.position.x + spawnLocation * Parallax0.transform.localScale.x * Parallax0.transform.localScale.x, Parallax0.transform.position.y, Parallax0.transform.position.z);
            // Later clones are then placed relative to this newest one, chaining the tiles.
            Parallax0 = newlySpawnedLayer;

            if (spawnedOnce)
            {
                // The list entry is removed right away, even though the object is destroyed later
                // in the frame, so index 0 next time is the next oldest layer.
                Destroy(parallaxBackground.parallaxLayers0[0].gameObject);
                parallaxBackground.parallaxLayers0.RemoveAt(0);
            }

            // Appended last, so the next step's Count - 1 check tracks this newest tile.
            parallaxBackground.parallaxLayers0.Add(newlySpawnedLayer);
        }

        float parallax1lastPos = parallaxBackground.parallaxLayers1[parallaxBackground.parallaxLayers1.Count - 1].transform.localPosition.x;

        if (parallax1lastPos <= spawnDistance1)
        {
            ParallaxLayer newlySpawnedLayer = (ParallaxLayer)Instantiate(Parallax1);
            newlySpawnedLayer.transform.SetParent(parallaxBackground.transform);
            newlySpawnedLayer.transform.localScale = new Vector3(Parallax1.transform.localScale.x, Parallax1.transform.localScale.y, Parallax1.transform.localScale.z);
            newlySpawnedLayer.transform.position = new Vector3(Parallax1.transform.position.x + spawnLocation * Parallax1.transform.localScale.x * Parallax1.transform.localScale.x, Parallax1.transform.position.y, Parallax1.transform.position.z);
            Parallax1 = newlySpawnedLayer;

            if (spawnedOnce)
            {
                Destroy(parallaxBackground.parallaxLayers1[0].gameObject);
                parallaxBackground.parallaxLayers1.RemoveAt(0);
            }

            parallaxBackground.parallaxLayers1.Add(newlySpawnedLayer);
        }

        float parallax2lastPos = parallaxBackground.parallaxLayers2[parallaxBackground.parallaxLayers2.Count - 1].transform.localPosition.x;

        if (parallax2lastPos <= spawnDistance2)
        {
            ParallaxLayer newlySpawnedLayer = (ParallaxLayer)Instantiate(Parallax2);
            newlySpawnedLayer.transform.SetParent(parallaxBackground.transform);
            newlySpawnedLayer.transform.localScale = new Vector3(Parallax2.transform.localScale.x, Parallax2.transform.localScale.y, Parallax2.transform.localScale.z);
            newlySpawnedLayer.transform.position = new Vector3(Parallax2.transform.position.x + spawnLocation * Parallax2.transform.localScale.x * Parallax2.transform.localScale.x, Parallax2.transform.position.y, Parallax2.transform.position.z);
            Parallax2 = newlySpawnedLayer;

            if (spawnedOnce)
            {
                Destroy(parallaxBackground.parallaxLayers2[0].gameObject);
                parallaxBackground.parallaxLayers2.RemoveAt(0);
            }

            parallaxBackground.parallaxLayers2.Add(newlySpawnedLayer);
        }
        spawnedOnce = true;
    }
}
