/*
 * Unity UI mesh effect that recolors a Text's glyphs with a Gradient. ModifyMesh reads the mesh as
 * six-vertex quads and splits each quad into one strip per gap between gradient color keys, then
 * rebuilds the triangles. Colors replace the vertex color, or are multiplied into it when
 * isMultiplyTextColor is set. isVertical picks which pair of quad corners forms the start edge and
 * which forms the end edge.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Extension
{
	[AddComponentMenu("UI/字体进行渐变",777),RequireComponent(typeof(Text))]
	public class TextGradientColor : BaseMeshEffect
	{
		public bool isMultiplyTextColor;
		public Gradient gradientColor = new Gradient();
		public bool isVertical = true;

		protected TextGradientColor()
		{
		}

		private UIVertex SetVertexColor(ref UIVertex vertex, Color color)
		{
			if (isMultiplyTextColor)
			{
				vertex.color = TextGradientColor.MultiplyColors(vertex.color, color);
			}
			else
			{
				vertex.color = color;
			}
			return vertex;
		}

		private void ApplyGradient(VertexHelper vh)
		{
			List<UIVertex> list = new List<UIVertex>(vh.currentVertCount);
			vh.GetUIVertexStream(list);
			vh.Clear();
			// GetUIVertexStream gives each quad as two triangles, six vertices in corner order
			// 0,1,2,2,3,0. So entries i+3 and i+4 are the quad's third and fourth corners.
			int num = 6;
			for (int i = 0; i < list.Count; i += num)
			{
				UIVertex uiVertex;
				UIVertex uiVertex2;
				UIVertex uiVertex3;
				UIVertex uiVertex4;
				if (isVertical)
				{
					uiVertex = list[i];
					uiVertex2 = list[i + 1];
					uiVertex3 = list[i + 4];
					uiVertex4 = list[i + 3];
				}
				else
				{
					uiVertex = list[i];
					uiVertex2 = list[i + 4];
					uiVertex3 = list[i + 1];
					uiVertex4 = list[i + 2];
				}
				// These copies of the start edge stay fixed while uiVertex and uiVertex2 advance
				// strip by strip. Every middle key is therefore placed by its time across the
				// whole quad, not across the previous strip.
				UIVertex startVertex = uiVertex;
				UIVertex startVertex2 = uiVertex2;
				for (int j = 0; j < gradientColor.colorKeys.Length; j++)
				{
					GradientColorKey gradientColorKey = gradientColor.colorKeys[j];
					UIVertex uiVertex5;
					UIVertex uiVertex6;
					if (j == 0)
					{
						// With a single color key only this branch runs, so no vertices are added.
						// num2 below is then 0, and the triangle loop does not run because the
						// vertex count is 0.
						this.SetVertexColor(ref uiVertex, gradientColorKey.color);
						this.SetVertexColor(ref uiVertex2, gradientColorKey.color);
					}
					else if (j == gradientColor.colorKeys.Length - 1)
					{
						this.SetVertexColor(ref uiVertex3, gradientColorKey.color);
						this.SetVertexColor(ref uiVertex4, gradientColorKey.color);
						// Emits the last strip as two triangles, from the current start edge to
						// the recolored end edge.
						vh.AddVert(uiVertex);
						vh.AddVert(uiVertex2);
						vh.AddVert(uiVertex4);
						vh.AddVert(uiVertex4);
						vh.AddVert(uiVertex3);
						vh.AddVert(uiVertex);
					}
					else
					{
						// For a middle key, a cut line across the quad is placed at the key's time
						// and the strip up to it is emitted. The cut then becomes the next start
						// edge.
						uiVertex5 = this.LerpVertex(startVertex2, uiVertex4, gradientColorKey.time);
						vh.AddVert(uiVertex);
						vh.AddVert(uiVertex2);
						vh.AddVert(uiVertex5);
						uiVertex6 = this.LerpVertex(startVertex, uiVertex3, gradientColorKey.time);
						vh.AddVert(uiVertex5);
						vh.AddVert(uiVertex6);
						vh.AddVert(uiVertex);
						uiVertex = uiVertex6;
						uiVertex2 = uiVertex5;
					}
				}
			}
			// Each quad yields (keys − 1) strips of two triangles. For example, 3 keys give 2·2·3
			// = 12 vertices per quad, and the inner loop adds 4 triangles (k,k+1,k+2),
			// (k+3,k+4,k+5) and so on.
			int num2 = (gradientColor.colorKeys.Length - 1) * 2 * 3;
			for (int k = 0; k < vh.currentVertCount; k += num2)
			{
				for (int l = 0; l < num2; l += 3)
				{
					vh.AddTriangle(k + l, k + l + 1, k + l + 2);
				}
			}
		}

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive())
			{
				return;
			}
			ApplyGradient(vh);
		}

		private UIVertex LerpVertex(UIVertex from, UIVertex to, float t)
		{
			UIVertex uiVertex = default(UIVertex);
			uiVertex.normal = Vector3.Lerp(from.normal, to.normal, t);
			uiVertex.position = Vector3.Lerp(from.position, to.position, t);
			uiVertex.tangent = Vector4.Lerp(from.tangent, to.tangent, t);
			uiVertex.uv0 = Vector2.Lerp(from.uv0, to.uv0, t);
			uiVertex.uv1 = Vector2.Lerp(from.uv1, to.uv1, t);
			uiVertex.color = gradientColor.Evaluate(t);
			if (isMultiplyTextColor)
			{
				// The start copies and the end edge are still uncolored here, so this interpolates
				// the text's original vertex colors before multiplying.
				Color color = Color.Lerp(from.color, to.color, t);
				uiVertex.color = TextGradientColor.MultiplyColors(color, gradientColor.Evaluate(t));
			}
			else
			{
				uiVertex.color = gradientColor.Evaluate(t);
			}
			return uiVertex;
		}

		public static Color32 MultiplyColors(Color32 a, Color32 b)
		{
			// Each channel is multiplied in 0–255 and shifted right by 8, which divides by 256. So
			// 255·255 = 65025 gives 254, not 255.
			a.r = (byte)((int)a.r * (int)b.r >> 8);
			a.g = (byte)((int)a.g * (int)b.g >> 8);
			a.b = (byte)((int)a.b * (int)b.b >> 8);
			a.a = (byte)((int)a.a * (int)b.a >> 8);
			return a;
		}
	}
}
