/*
 * Moves three parallax layers, taken from this object's first three children, either by the
 * camera's horizontal movement or by a fixed step every frame. Start uses the main camera's
 * ParallaxCamera when none is assigned, subscribes Move to its translate callback, then SetLayers
 * collects the layers.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxBackground : MonoBehaviour
{
    public ParallaxCamera parallaxCamera;
    public List<ParallaxLayer> parallaxLayers0 = new List<ParallaxLayer>();
    public List<ParallaxLayer> parallaxLayers1 = new List<ParallaxLayer>();
    public List<ParallaxLayer> parallaxLayers2 = new List<ParallaxLayer>();

    /// <summary>
    /// When false, Update sends -1 each frame, which ParallaxLayer turns into a +parallaxFactor
    /// shift in local x.
    /// </summary>
    public bool m_cameraMoves;

    void Start()
    {
        if (parallaxCamera == null)
            parallaxCamera = Camera.main.GetComponent<ParallaxCamera>();

        if (parallaxCamera != null)
            parallaxCamera.onCameraTranslate += Move;

        SetLayers();
    }

    public void SetLayers()
    {
        // Needs at least three children. Each call appends again, so a second call would move
        // every layer twice per delta.
        ParallaxLayer parallaxLayer = transform.GetChild(0).GetComponent<ParallaxLayer>();
        if (parallaxLayer != null)
        {
            parallaxLayer.name = "Parallax0";
            parallaxLayers0.Add(parallaxLayer);
        }


        ParallaxLayer parallaxLayer1 = transform.GetChild(1).GetComponent<ParallaxLayer>();
        if (parallaxLayer1 != null)
        {
            parallaxLayer1.name = "Parallax1";
            parallaxLayers1.Add(parallaxLayer1);
        }

        ParallaxLayer parallaxLayer2 = transform.GetChild(2).GetComponent<ParallaxLayer>();
        if (parallaxLayer2 != null)
        {
            parallaxLayer2.name = "Parallax2";
            parallaxLayers2.Add(parallaxLayer2);
        }
    }

    /// <summary>
    /// Sends the same delta to every layer; each scales it by its own parallaxFactor.
    /// </summary>
    void Move(float delta)
    {

        foreach (ParallaxLayer layer in parallaxLayers0)
        {
            layer.Move(delta);
        }

        foreach (ParallaxLayer layer in parallaxLayers1)
        {
            layer.Move(delta);
        }

        foreach (ParallaxLayer layer in parallaxLayers2)
        {
            layer.Move(delta);
        }

    }
    void Update()
    {
        if (!m_cameraMoves)
        {
            Move(-1);
        }
    }
}
