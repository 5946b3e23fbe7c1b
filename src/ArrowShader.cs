/*
 * At startup, swaps the shader on the first material of each assigned renderer; a renderer left
 * unassigned is skipped.
 */
using UnityEngine;

public class ArrowShader : MonoBehaviour
{
    public MeshRenderer Meshrenderers;
    public MeshRenderer OutlineMeshrenderers;

    void Start()
    {
        if (Meshrenderers != null)
        {
            // Reading materials gives this renderer its own material copies, so other objects
            // sharing the material keep their shader.
            Meshrenderers.materials[0].shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
        }

        if(OutlineMeshrenderers != null)
        {
            OutlineMeshrenderers.materials[0].shader = Shader.Find("bravomex/outline_4pass_shadow");
        }
    }
}
