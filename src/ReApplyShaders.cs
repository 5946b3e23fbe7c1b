/*
 * Collects the mesh renderers and UI Text and Image components under this object on Awake. On
 * Start it replaces every shader they use with the shader Shader.Find returns for the same name.
 * Mesh renderers are handled through their shared materials, so each change reaches every renderer
 * sharing those materials.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReApplyShaders : MonoBehaviour
{
	UnityEngine.UI.Text[] Textrenderers;
    UnityEngine.Material Textmaterials;

    string Textshaders;

	UnityEngine.UI.Image[] Imagerenderers;
    UnityEngine.Material Imagematerials;

    string Imageshaders;


    MeshRenderer[] Meshrenderers;
    Material[] materials;

    string[] shaders;
	void Awake () 
    {
        Meshrenderers = GetComponentsInChildren<MeshRenderer>();
		Textrenderers = GetComponentsInChildren<UnityEngine.UI.Text>();
		Imagerenderers = GetComponentsInChildren<UnityEngine.UI.Image>();
	}
	
	void Start ()
    {
        foreach (MeshRenderer mr in Meshrenderers)
        {
            materials = mr.sharedMaterials;
            shaders = new string[materials.Length];

            // All names are read first, then each material gets the shader found by its own name,
            // keeping slot order.
            for (int i = 0; i < materials.Length; i++)
            {
                shaders[i] = materials[i].shader.name;
            }
            for (int i = 0; i < materials.Length; i++)
            {
                materials[i].shader = Shader.Find(shaders[i]);
            }
        }
        foreach (UnityEngine.UI.Text tr in Textrenderers)
        {
            Textmaterials = tr.material;
            Textshaders = Textmaterials.shader.name;
            Textmaterials.shader = Shader.Find(Textshaders);
        }

        foreach (UnityEngine.UI.Image ir in Imagerenderers)
        {
            Imagematerials = ir.material;
            Imageshaders = Imagematerials.shader.name;
            Imagematerials.shader = Shader.Find(Imageshaders);
        }
    }
}
