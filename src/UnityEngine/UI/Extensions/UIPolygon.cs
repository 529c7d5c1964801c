/*
 * Draws a polygon outline or filled polygon as a maskable UI graphic. OnPopulateMesh walks sides+1
 * angle steps and emits one quad per step between the previous and current outer points and either
 * the centre (fill) or an inner ring inset by thickness. Update sets size to the smaller rect
 * dimension, so the radius stays zero until it has run. The DrawPolygon overloads change the shape
 * and mark vertices dirty so Unity rebuilds the mesh.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
	[AddComponentMenu("UI/Extensions/Primitives/UI Polygon")]
	public class UIPolygon : MaskableGraphic
	{

		[SerializeField]
		Texture m_Texture;
		public bool fill = true;
		public float thickness = 5;
		[Range(3,360)]
		public int sides = 3;
		[Range(0,360)]
		public float rotation = 0;
		[Range(0,1.0f)]
		public float[] VerticesDistances= new float[3];
		private float size = 0;

		public override Texture mainTexture
		{
			get
			{
				// Falls back to Unity's built-in white texture so an untextured polygon still
				// renders in the vertex colour.
				return m_Texture == null ? s_WhiteTexture : m_Texture;
			}
		}

		public Texture texture
		{
			get
			{
				return m_Texture;
			}
			set
			{
				if (m_Texture == value)
					return;

				m_Texture = value;
				SetVerticesDirty();
				SetMaterialDirty();
			}
		}
		public void DrawPolygon(int _sides)
		{
			sides = _sides;
			// Sized sides+1 to match what OnPopulateMesh expects; the last slot is overwritten
			// there with the first value.
			VerticesDistances = new float[_sides+1];
			for(int i=0;i<_sides;i++)
			{
				VerticesDistances[i] = 1;
			}
			rotation = 0;
			SetVerticesDirty();
		}
		public void DrawPolygon(int _sides, float[] _VerticesDistances)
		{
			sides = _sides;
			VerticesDistances = _VerticesDistances;
			rotation = 0;
			SetVerticesDirty();
		}
		public void DrawPolygon(int _sides, float[] _VerticesDistances, float _rotation)
		{
			sides = _sides;
			VerticesDistances = _VerticesDistances;
			rotation = _rotation;
			SetVerticesDirty();
		}

		void Update()
		{
			size = rectTransform.rect.width;
			if (rectTransform.rect.width > rectTransform.rect.height)
				size = rectTransform.rect.height;
            else size = rectTransform.rect.width;

			// Limits the ring width to the radius, e.g. size 100 allows thickness up to 50.
			thickness = Mathf.Clamp(thickness, 0, size / 2);
        }

       protected UIVertex[] SetVbo(Vector2[] vertices, Vector2[] uvs)
		{
			// Fixed at four because AddUIVertexQuad consumes exactly four vertices.
			UIVertex[] vbo = new UIVertex[4];
			for (int i = 0; i < vertices.Length; i++)
			{
				var vert = UIVertex.simpleVert;
				vert.color = color;
				vert.position = vertices[i];
				vert.uv0 = uvs[i];
				vbo[i] = vert;
			}
			return vbo;
		}
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			Vector2 prevX = Vector2.zero;
			Vector2 prevY = Vector2.zero;
			Vector2 uv0 = new Vector2(0.0f, 0.0f);
			Vector2 uv1 = new Vector2(0.0f, 1.0f);
			Vector2 uv2 = new Vector2(1.0f, 1.0f);
			Vector2 uv3 = new Vector2(1.0f, 0.0f);

			float Angle = ((float)360 / (float)sides);
			int v = sides + 1;

			// A wrong-length array is replaced by all-ones, discarding any custom distances.
			if(VerticesDistances.Length!=v)
			{
				VerticesDistances = new float[v];
				for(int i=0;i< v-1;i++)
				{
					VerticesDistances[i] = 1;
				}
			}
			// Copies the first distance into the closing slot so the last vertex at 360 degrees
			// meets the first.
			VerticesDistances[v - 1] = VerticesDistances[0];

			for (int i=0;i< v ;i++)
			{
				float cos = (Mathf.Cos(Mathf.Deg2Rad * ((float)i * Angle + rotation)));
				float sin = (Mathf.Sin(Mathf.Deg2Rad * ((float)i * Angle + rotation)));
				// With pivot.x 0.5, size 100 and distance 1, outer is -50, placing the point at
				// radius 50 on the opposite side of the angle.
				float outer = -rectTransform.pivot.x * size * VerticesDistances[i];
				// Continuing that example with thickness 5, inner is -45, a ring 5 units wide.
				float inner = -rectTransform.pivot.x * size * VerticesDistances[i] + thickness;

				uv0 = new Vector2(0.0f, 1.0f);
				uv1 = new Vector2(1.0f, 1.0f);
				uv2 = new Vector2(1.0f, 0.0f);
				uv3 = new Vector2(0.0f, 0.0f);

				Vector2 current;
				Vector2 currentTh;
				current = new Vector2(outer * cos, outer * sin);
				if (fill)
				{
					currentTh = new Vector2(0, 0);
				}
                else
                {
					currentTh = new Vector2(inner * cos, inner * sin);
				}
				// The first quad (i=0) starts from prevX and prevY at the origin.
				vh.AddUIVertexQuad(SetVbo(new[] { prevX, current, currentTh, prevY }, new[] { uv0, uv1, uv2, uv3}));

				prevX = current;
				prevY = currentTh;
			}
		}
	}
}
