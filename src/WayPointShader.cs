/*
 * Sets the first material of each of up to three mesh renderers to its own unlit shader by name.
 * It also gives up to three particle renderers the waypoint particle material from Resources.
 * Empty slots are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class WayPointShader : MonoBehaviour
{
    public MeshRenderer[] Meshrenderers = new MeshRenderer[3];

    public ParticleSystemRenderer[] ParticleSystemRenderer = new ParticleSystemRenderer[3];


    void Start()
    {
        if (Meshrenderers[0] != null)
        {
            // Reading materials on a renderer gives that renderer its own material instances, so
            // these shader changes affect only this renderer.
            Meshrenderers[0].materials[0].shader = Shader.Find("Unlit/Transparent Colored");
        }
        if (Meshrenderers[1] != null)
        {
            Meshrenderers[1].materials[0].shader = Shader.Find("Unlit/Transparent");
        }
        if (Meshrenderers[2] != null)
        {
            Meshrenderers[2].materials[0].shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
        }

        if (ParticleSystemRenderer[0] != null)
        {
            ParticleSystemRenderer[0].material = Resources.Load<Material>("Canvas/waypoint_paticle");
        }
        if (ParticleSystemRenderer[1] != null)
        {
            ParticleSystemRenderer[1].material = Resources.Load<Material>("Canvas/waypoint_paticle");
        }
        if (ParticleSystemRenderer[2] != null)
        {
            ParticleSystemRenderer[2].material = Resources.Load<Material>("Canvas/waypoint_paticle");
        }
    }
}
