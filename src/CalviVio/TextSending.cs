// ============================================================================
/// <summary>
/// 順送りで字を表示させる
/// UITextMesh用のメッシュ情報を毎フレーム返す
/// </summary>
// ============================================================================
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CalviVio
{
	/// <summary>
	/// Reveals a UI Text one character at a time by trimming its mesh. SetText resets the counter,
	/// LateUpdate moves charaCount forward one character for each sendTime of collected frame time
	/// and marks the graphic dirty, and ModifyMesh then keeps only the first charaCount × 6
	/// vertices. Tags that start with '&lt;' are jumped over by SkipTag, so they never cost a step.
	/// After the last character, once endWait has passed, isEndSending is set and endCallback runs
	/// once.
	/// </summary>
	public class TextSending : BaseMeshEffect
	{
		/// <summary>
		/// １文字の頂点数
		/// </summary>
		private const int ONE_SPRITE_VERTEX = 6;
		
		/// <summary>
		/// 順送りにする速度
		/// </summary>
		[SerializeField]
		public float sendTime = 0.033333335f;
		
		/// <summary>
		/// 最後の文字を表示させた後に終わるまでの時間
		/// </summary>
		[SerializeField]
		private float endWait = 0.066666670f;

		/// <summary>
		/// 順送りにする文字列
		/// </summary>
		[SerializeField]
		private Text text;
		
		/// <summary>
		/// 文字列をいくつ送るか
		/// </summary>
		private int charaCount = 0;
		
		/// <summary>
		/// 前回送ってから今までの経過時間
		/// </summary>
		private float time = 0f;
		
		/// <summary>
		/// 設定した文字列を表示し終わったかどうか
		/// プロパティ
		/// </summary>
		public bool isEndSending { get; private set; }
		
		/// <summary>
		/// 文字列を表示した時に通知する
		/// </summary>
		private Action _characterPrintCallback = () => { };
		
		/// <summary>
		/// プロパティ、通知するデリゲートの設定
		/// </summary>
		public Action characterPrintCallback
		{
			set { this._characterPrintCallback = value; }
		}

		private Action endCallback = null;
		
		/// <summary>
		/// 設定する
		/// その文字の頂点数(6頂点)×文字数なので合ってるかチェックしない
		/// </summary>
		/// <param name="text">Text.</param>
		public void SetText(string text, Action endCallback = null)
		{
			this.text.text = text;
			this.endCallback = endCallback;

			this.time = 0f;
			this.charaCount = 0;
			// Skipping from zero lets text that opens with a tag, such as "<b>Hi", start at 3, so
			// the tag takes no reveal step.
			this.charaCount = this.SkipTag(this.charaCount, this.text.text) ;
			this.isEndSending = false;
		}

		public void SetFontSize(int size)
		{
			this.text.fontSize = size;
		}


		/// <summary>
		/// クリア 中身を空にして、何も処理をしない
		/// </summary>
		public void Clear()
		{
			this.isEndSending = true;
			this.text.text = string.Empty;
		}


		/// <summary>
		/// 強制的に表示させる
		/// </summary>
		public void ForceDisplay()
		{
			this.isEndSending = true;
			// With the count at the full length, ModifyMesh returns early and leaves the whole
			// mesh as built.
			this.charaCount = this.text.text.Length;
			text.SetAllDirty();
		}


		/// <summary>
		/// Late updateループ
		/// </summary>
		public void LateUpdate()
		{
			if(Application.isPlaying && !string.IsNullOrEmpty(this.text.text) && !this.isEndSending)
			{
				this.time += Time.deltaTime;
				if(this.charaCount < this.text.text.Length)
				{
					bool changed = false;
					
					// Several characters can appear in one frame: with sendTime 0.0333 and a 0.1 s
					// frame, three steps run and the remainder stays in time for the next frame.
					while(this.time >= this.sendTime)
					{
						if(this.charaCount >= this.text.text.Length) break;
						this.charaCount ++;
						this.charaCount = this.SkipTag(this.charaCount, this.text.text);
						this.time -= this.sendTime;
						changed = true;
						this._characterPrintCallback();
					}

					if(changed)
					{
						this.text.SetAllDirty();
					}
				}
				else if(this.time >= this.endWait)
				{
					// Time keeps adding up after the last character, so this fires once the
					// leftover plus later frames reach endWait.
					this.isEndSending = true;
					
					if(this.endCallback != null)
					{
						this.endCallback();
					}
				}
			}
		}

		
		/// <summary>
		/// テキストの中に<***>といった形でタグが入ってた時用
		/// 表示させないタグを飛ばしていく
		/// </summary>
		/// <returns>The tag.</returns>
		/// <param name="charaCount">Chara count.</param>
		public int SkipTag(int charaCount, string text)
		{
			// A count at or past the end is returned unchanged.
			if(text.Length <= charaCount) return charaCount;
			
			if(text[charaCount] == '<')
			{
				// A tag with no closing '>' runs to the end and returns text.Length.
				for(; charaCount < text.Length; charaCount ++)
				{
					if(text[charaCount] == '>')
					{
						charaCount ++;
						break;
					}
				}
			}
			return charaCount;
		}

		
		/// <summary>
		/// Unityが毎フレーム叩くコールバック関数
		/// </summary>
		/// <param name="vh">Vh.</param>
		public override void ModifyMesh(VertexHelper vh)
		{
			if(Application.isPlaying)
			{
				var verts = new List<UIVertex>();
				var newVerts = new List<UIVertex>();
				vh.GetUIVertexStream(verts);
				
				// Each character takes six vertices in the triangle stream, and a count that
				// reaches the full stream leaves the mesh unchanged.
				var count = this.charaCount * ONE_SPRITE_VERTEX;
				if(count >= verts.Count) return;
				
				for(int index = 0; index < count; index ++)
				{
					newVerts.Add(verts[index]);
				}
				vh.Clear();
				vh.AddUIVertexTriangleStream(newVerts);
			}
		}
	}
}
