using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Outlines the pressed object by switching its materials to the outline shader, and gives each
/// material its own shader back on release.
/// </summary>
public class OutlineController : MonoBehaviour
{
    // Every outlined material with the shader it had.
    private Dictionary<Material, Shader> shaders = new Dictionary<Material, Shader>();

    public void PressObject(GameObject obj)
    {
        // Callers pass GameObject.Find results, which are null when the object is not shown.
        if (obj == null)
            return;

        foreach (Renderer renderer in obj.GetComponentsInChildren<Renderer>())
        {
            foreach (Material material in renderer.materials)
            {
                // A second press keeps the shader saved by the first.
                if (!shaders.ContainsKey(material))
                {
                    shaders.Add(material, material.shader);
                }
                material.shader = Shader.Find("Outlined/Diffuse");
            }
        }
    }

    public void ReleaseObject()
    {
        foreach (KeyValuePair<Material, Shader> pair in shaders)
        {
            pair.Key.shader = pair.Value;
        }
        shaders.Clear();
    }

    public void ReleaseObject(GameObject obj)
    {
        foreach (Renderer renderer in obj.GetComponentsInChildren<Renderer>())
        {
            foreach (Material material in renderer.materials)
            {
                if (shaders.ContainsKey(material))
                {
                    material.shader = shaders[material];
                    shaders.Remove(material);
                }
            }
        }
    }
}
