// Stand-ins for UnityEngine's renderers, MeshFilter, ParticleSystem and TextMesh (engine stand-in): nothing is drawn; materials and values are kept.
namespace UnityEngine
{
	public class Renderer : Component
	{
		/// <summary> A renderer from the scene holds its placeholder material until the code sets others. </summary>
		Material[] shared = { new Material(Shader.Find("Standard")) { name = "Default-Material" } };

		public bool enabled { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		/// <summary> Unity's rule: reading material(s) gives this renderer its own copies, made once, named "... (Instance)". </summary>
		public Material[] materials
		{
			get
			{
				for (int i = 0; i < shared.Length; i++)
					if (shared[i] != null && shared[i].owner != this) shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)", owner = this };
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])(value ?? new Material[0]).Clone(); }
		}
		public Material material
		{
			get { return shared.Length > 0 ? materials[0] : null; }
			set { if (shared.Length > 0) shared[0] = value; else shared = new[] { value }; }
		}

		internal override Object CloneObject()
		{
			Renderer r = (Renderer)base.CloneObject();
			r.shared = (Material[])shared.Clone();
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public sealed class ParticleSystem : Component { }
	public sealed class TextMesh : Component { }
}
