// Stands in for Unity's rendering objects: lights, renderers with their materials, shaders,
// textures and the scene's render settings. Nothing is drawn.
using System;

namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float intensity = 1f;
		public float range = 10f;
		public Color color = Color.white;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Unity gives null for an unknown shader name; this stub always returns a new Shader with
		/// that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			name = source.name;
		}
	}

	public class Renderer : Component
	{
		bool _enabled = true;
		Material[] _materials = new Material[0];
		[NonSerialized] bool _own;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }

		// Like Unity, reading material(s) gives this renderer its own copies of the shared ones.
		public Material material
		{
			get
			{
				if (_materials.Length == 0) { _materials = new[] { new Material((Shader)null) { name = "Default-Material" } }; _own = true; }
				return materials[0];
			}
			set
			{
				if (_materials.Length == 0) _materials = new Material[1];
				else if (!_own) materials = materials;
				_materials[0] = value;
			}
		}

		public Material[] materials
		{
			get
			{
				if (!_own)
				{
					for (int i = 0; i < _materials.Length; i++)
						if (_materials[i] != null) _materials[i] = new Material(_materials[i]) { name = _materials[i].name + " (Instance)" };
					_own = true;
				}
				return (Material[])_materials.Clone();
			}
			set { _materials = value != null ? (Material[])value.Clone() : new Material[0]; _own = true; }
		}

		/// <summary>
		/// Tests only the object's position against the main camera's viewport; Unity's isVisible
		/// counts any camera, shadows included.
		/// </summary>
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
				Vector3 v = cam.WorldToViewportPoint(transform.position);
				return v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1 && v.z > 0 && v.z <= cam.farClipPlane;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public static class RenderSettings
	{
		public static Color fogColor = Color.gray;
		public static Color ambientSkyColor = Color.gray, ambientEquatorColor = Color.gray, ambientGroundColor = Color.gray;
		public static Material skybox;
	}
}
