// Stand-ins for Unity's rendering, not rebuilt: these classes keep the values set on them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public void SetTexture(string property, Texture texture) { properties[property] = texture; }
		public void SetFloat(string property, float value) { properties[property] = value; }
		public void SetTextureScale(string property, Vector2 scale) { properties[property + "_ST_scale"] = scale; }
		public void SetTextureOffset(string property, Vector2 offset) { properties[property + "_ST_offset"] = offset; }

		public Vector2 GetTextureOffset(string property)
		{
			object offset;
			return properties.TryGetValue(property + "_ST_offset", out offset) ? (Vector2)offset : new Vector2(0f, 0f);
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat
	{
		ARGB32,
		RGB24
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp
	}

	public class Texture2D : Texture
	{
		public TextureWrapMode wrapMode;

		/// <summary>
		/// The format and mipmap arguments are ignored and only the size is kept, whereas Unity
		/// creates the texture in that format, with a mip chain when asked.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format = TextureFormat.ARGB32, bool mipmap = true)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class TextAsset : Object
	{
		public string text = string.Empty;
	}

	public class Mesh : Object
	{
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Behaviour
	{
		public Material sharedMaterial;
		public Material[] materials = new Material[0];

		/// <summary>
		/// This returns the shared material itself, creating one if there is none, unlike Unity,
		/// which hands out a copy for this renderer alone, so changes made here reach every
		/// renderer sharing it.
		/// </summary>
		public Material material {
			get {
				if (sharedMaterial == null) {
					sharedMaterial = new Material();
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
		public Color startColor, endColor;

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera))) {
					if (c.enabled && c.tag == "MainCamera") {
						return c;
					}
				}
				return null;
			}
		}

		/// <summary>No projection: the screen point is the world point.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}
	}

	public enum LightShadows
	{
		None,
		Hard,
		Soft
	}

	public class Light : Behaviour
	{
		public LightShadows shadows = LightShadows.Soft;
	}

	public class ParticleSystem : Component
	{
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public static class QualitySettings
	{
		public static float shadowDistance = 150f;
		public static int antiAliasing;

		public static int GetQualityLevel()
		{
			return 0;
		}
	}

	/// <summary>No art ships: nothing is found.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			return null;
		}
	}
}
