/*
 * Widens or narrows the gaps between the characters of a sibling Text by moving each glyph's six
 * vertices sideways. ModifyMesh reads the vertex stream, ModifyVertices shifts glyphs line by
 * line, and the stream is written back. The shift grows by letterOffset with each character in a
 * line and is pulled back by a share of the line's total growth set by the horizontal alignment,
 * so centred and right-aligned lines keep their anchor.
 */
using System.Collections.Generic;


namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Effects/Letter Spacing", 14)]
	public class LetterSpacing : BaseMeshEffect 
	{
		[SerializeField] private float m_spacing;

		protected LetterSpacing() {}


		public float spacing
		{
			get { return this.m_spacing; }
			// A changed spacing marks the vertices dirty so the mesh is rebuilt with the new
			// offset.
			set { if (this.m_spacing == value) return; else this.m_spacing = value; if (this.graphic != null) this.graphic.SetVerticesDirty(); }
		}


		public void ModifyVertices(List<UIVertex> verts)
		{
			if (!IsActive())
				return;
			
			Text text = GetComponent<Text>();
			
			if(text == null)
			{
				Debug.LogWarning("LetterSpacing: Missing Text component");
				return;
			}

			string[] lines = text.text.Split('\n');
			Vector3 pos;
			// spacing is in hundredths of the font size: 10 at size 28 gives 2.8 units per
			// character.
			float letterOffset = spacing * text.fontSize / 100f;
			float alignmentFactor = 0;
			int glyphIdx = 0;
			
			switch(text.alignment)
			{
				case TextAnchor.LowerLeft:
				case TextAnchor.MiddleLeft:
				case TextAnchor.UpperLeft:
					alignmentFactor = 0f;
					break;
				
				case TextAnchor.LowerCenter:
				case TextAnchor.MiddleCenter:
				case TextAnchor.UpperCenter:
					alignmentFactor = 0.5f;
					break;
				
				case TextAnchor.UpperRight:
				case TextAnchor.MiddleRight:
				case TextAnchor.LowerRight:
					alignmentFactor = 1f;
					break;
			}
			
			for(int lineIdx = 0; lineIdx < lines.Length; lineIdx++)
			{
				string line = lines[lineIdx];
				// For a centred line of 5 characters with an offset of 2, lineOffset is 4·2·0.5 =
				// 4, so the shifts run -4, -2, 0, 2, 4.
				float lineOffset = (line.Length - 1) * letterOffset * alignmentFactor;
				
				for(int charIdx = 0; charIdx < line.Length; charIdx ++)
				{
					int _c0 = glyphIdx * 6 + 0;
					int _c1 = glyphIdx * 6 + 1;
					int _c2 = glyphIdx * 6 + 2;
					int _c3 = glyphIdx * 6 + 3;
					int _c4 = glyphIdx * 6 + 4;
					int _c5 = glyphIdx * 6 + 5;
					
					// Stops at the first glyph whose vertices are not in the stream.
					if(_c3 >= verts.Count)
						return;
					
					// Get our vertices
					UIVertex c0 = verts[_c0];
					UIVertex c1 = verts[_c1];
					UIVertex c2 = verts[_c2];
					UIVertex c3 = verts[_c3];
					UIVertex c4 = verts[_c4];
					UIVertex c5 = verts[_c5];
					
					pos = Vector3.right * (letterOffset * charIdx - lineOffset);
					c0.position += pos;
					c1.position += pos;
					c2.position += pos;
					c3.position += pos;
					c4.position += pos;
					c5.position += pos;

					// Set our vertices
					verts[_c0] = c0;
					verts[_c1] = c1;
					verts[_c2] = c2;
					verts[_c3] = c3;
					verts[_c4] = c4;
					verts[_c5] = c5;
					
					glyphIdx ++;
				}
				// Skips one glyph slot for the line break between lines.
				glyphIdx ++;
			}
		}

		public override void ModifyMesh( VertexHelper vh )
		{
			if(!IsActive())
				return;

			List<UIVertex> verts = new List<UIVertex>();
			vh.GetUIVertexStream(verts);
			
			ModifyVertices(verts);
			
			vh.Clear();
			vh.AddUIVertexTriangleStream(verts);
		}
	}
}
