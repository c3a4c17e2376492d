/*
 * Makes a camera render into a temporary render texture and shows that texture on a mesh through a
 * new unlit transparent material. Both the material and the texture are freed on destroy.
 */
using UnityEngine;

public class ModelVisualHolder : MonoBehaviour
{
	[SerializeField] private Camera _camera;
	[SerializeField] private MeshRenderer meshRenderer;

	private Material persMaterial;
	private RenderTexture persTexture;
	
	
	internal void Init(int width, int height)
	{
		// Uses 24-bit depth, linear color and 8x antialiasing.
		persTexture = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.Default, RenderTextureReadWrite.Linear, 8);
		persMaterial = new Material(Shader.Find("Unlit/Transparent Colored"))
		{
			mainTexture = persTexture
		};
		_camera.targetTexture = persTexture;
		
		meshRenderer.sharedMaterial = persMaterial;
	}

	private void OnDestroy()
	{
		Destroy(persMaterial);
		persTexture.Release();
		Destroy(persTexture);
		persMaterial = null;
		persTexture = null;
	}
}
