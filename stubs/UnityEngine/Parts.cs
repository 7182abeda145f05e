// Stand-in for the Unity engine, which these machines lack: renderers, materials, meshes,
// textures, GUI, particles, audio and the UI Text and Slider. Nothing is drawn or played; what
// GUI draws is kept for the host's screen.
using System.Globalization;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset;
		public void SetColor(string name, Color value) { if (name == "_Color") color = value; }
		public void SetTextureOffset(string name, Vector2 value) { if (name == "_MainTex") mainTextureOffset = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Event
	{
		// Top-left origin; set during OnGUI.
		public Vector2 mousePosition;
		public static Event current;
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} at ({1}, {2}) size {3}x{4}", image.name, position.x, position.y, position.width, position.height));
		}
	}

	public class ParticleSystem : Component
	{
		public float duration;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// There is no sound device: a clip only takes its time.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void PlayOneShot(AudioClip clip) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Slider : Component
	{
		public float value;
	}
}
