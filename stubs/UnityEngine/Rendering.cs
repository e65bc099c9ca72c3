// Stand-in for the Unity engine: cameras, screen, textures, materials, renderers and sprites; nothing is drawn.
namespace UnityEngine
{
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	/// <summary>1080 x 1920 portrait unless the host sets other values.</summary>
	public static class Screen
	{
		public static int width, height;
		public static ScreenOrientation orientation;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;

		static Screen() { Reset(); }

		internal static void Reset()
		{
			width = 1080;
			height = 1920;
			orientation = ScreenOrientation.Portrait;
			autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public RenderTexture targetTexture;

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.isActiveAndEnabled && c.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		/// <summary>Orthographic view 10 units high, centred on the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			// Only the offset from the camera's position counts, at Screen.height/10 pixels per
			// unit; unlike Unity, the camera's rotation and projection are ignored. For example, 1
			// unit right on 1080x1920 gives x = 540 + 192 = 732.
			Vector3 d = position - transform.position;
			float s = Screen.height / 10f;
			return new Vector3(Screen.width / 2f + d.x * s, Screen.height / 2f + d.y * s, d.z);
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		Texture2D() { }

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// The image stays blank.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		RenderTexture() { }

		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[1];

		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; }
		}
	}

	public class MeshRenderer : Renderer { }
}
