// Stand-in for UnityEngine.UI's graphics (engine stand-in): Graphic, MaskableGraphic, Text, Image, RawImage, Outline, VertexHelper, UIVertex.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Vector3 normal;
		public Color32 color;
		public Vector2 uv0;
		public static UIVertex simpleVert = new UIVertex { normal = new Vector3(0f, 0f, -1f), color = new Color32(255, 255, 255, 255) };
	}
}

namespace UnityEngine
{
	public sealed class CanvasRenderer : Component { }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		protected static Texture2D s_WhiteTexture = new Texture2D(4, 4) { name = "UnityWhite" };
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

		public virtual Color color { get { return m_Color; } set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public virtual Texture mainTexture { get { return s_WhiteTexture; } }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }

		// Nothing is drawn here, so a change only marks the graphic for a rebuild that never comes.
		public virtual void SetVerticesDirty() { }
		public virtual void SetMaterialDirty() { }
		/// <summary>
		/// Only clears here, unlike Unity's Graphic, which adds a quad over the rect in the
		/// graphic's colour.
		/// </summary>
		protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";
		public virtual string text { get { return m_Text; } set { value = value ?? ""; if (m_Text == value) return; m_Text = value; SetVerticesDirty(); } }
		public Font font { get; set; }
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite { get { return m_Sprite; } set { if (m_Sprite == value) return; m_Sprite = value; SetVerticesDirty(); } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }
		public override Texture mainTexture { get { return m_Sprite == null ? s_WhiteTexture : m_Sprite.texture; } }
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		public Texture texture { get { return m_Texture; } set { if (m_Texture == value) return; m_Texture = value; SetVerticesDirty(); } }
		public override Texture mainTexture { get { return m_Texture == null ? s_WhiteTexture : m_Texture; } }
	}

	public abstract class BaseMeshEffect : UIBehaviour { }
	public class Shadow : BaseMeshEffect { }
	public class Outline : Shadow { }

	/// <summary> The vertices and triangles that a graphic's OnPopulateMesh builds. </summary>
	public class VertexHelper
	{
		readonly List<UIVertex> verts = new List<UIVertex>();
		readonly List<int> indices = new List<int>();
		public int currentVertCount { get { return verts.Count; } }
		public void Clear() { verts.Clear(); indices.Clear(); }
		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = verts[i]; }
		public void AddUIVertexQuad(UIVertex[] quad)
		{
			int start = verts.Count;
			verts.AddRange(quad);
			indices.AddRange(new[] { start, start + 1, start + 2, start + 2, start + 3, start });
		}
	}
}
