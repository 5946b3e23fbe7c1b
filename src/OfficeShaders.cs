/*
 * Replaces the shader on the first material of seven office meshes at start: one unlit, five
 * lightmapped diffuse and one outlined diffuse.
 */
using UnityEngine;

public class OfficeShaders : MonoBehaviour {

	public  MeshRenderer[] Meshrenderers = new MeshRenderer[7];

	// Use this for initialization
	void Start () {
	
		// Reading Renderer.materials makes per-renderer material instances. Shader.Find finds only
		// shaders included in the build.
		Meshrenderers[0].materials[0].shader = Shader.Find("Unlit/Texture");
	
		Meshrenderers[1].materials[0].shader = Shader.Find("Legacy Shaders/Lightmapped/Diffuse");
	
		Meshrenderers[2].materials[0].shader = Shader.Find("Legacy Shaders/Lightmapped/Diffuse");
	
		Meshrenderers[3].materials[0].shader = Shader.Find("Legacy Shaders/Lightmapped/Diffuse");
	
		Meshrenderers[4].materials[0].shader = Shader.Find("Legacy Shaders/Lightmapped/Diffuse");
	
		Meshrenderers[5].materials[0].shader = Shader.Find("Legacy Shaders/Lightmapped/Diffuse");
	
		Meshrenderers[6].materials[0].shader = Shader.Find("Outlined/Diffuse");
	}
	
}
