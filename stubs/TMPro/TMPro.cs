// Stand-in for TextMesh Pro (namespace TMPro): text components keeping what is set, link tags parsed from the text.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions { TopLeft = 257, Center = 514 }

	public class TMP_FontAsset : Object { }

	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text = "";
		public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }
		public TMP_FontAsset font { get; set; }
		public float fontSize { get; set; } = 36f;
		public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
		public void SetText(string text) { this.text = text; }
		public TMP_TextInfo textInfo { get { return new TMP_TextInfo(this); } }
	}

	public class TextMeshProUGUI : TMP_Text { }

	/// <summary> The 3D text: like Unity's, it comes with the MeshRenderer and MeshFilter it draws with. </summary>
	public class TextMeshPro : TMP_Text
	{
		void Awake()
		{
			if (!GetComponent<MeshRenderer>()) gameObject.AddComponent<MeshRenderer>();
			if (!GetComponent<MeshFilter>()) gameObject.AddComponent<MeshFilter>();
		}
	}

	public struct TMP_LinkInfo
	{
		public TMP_Text textComponent;
		public int linkTextfirstCharacterIndex;
		public int linkTextLength;
		internal string id;
		public string GetLinkID() { return id; }
	}

	/// <summary> What the text holds once its rich-text tags are taken out: the visible characters and the &lt;link="id"&gt; spans. </summary>
	public class TMP_TextInfo
	{
		public int characterCount;
		public int linkCount;
		public TMP_LinkInfo[] linkInfo;

		public TMP_TextInfo(TMP_Text text)
		{
			List<TMP_LinkInfo> links = new List<TMP_LinkInfo>();
			string s = text.text;
			for (int i = 0; i < s.Length; i++)
			{
				int end = s[i] == '<' ? s.IndexOf('>', i) : -1;
				if (end < 0) { characterCount++; continue; }
				string tag = s.Substring(i + 1, end - i - 1);
				if (tag.StartsWith("link=")) links.Add(new TMP_LinkInfo { textComponent = text, linkTextfirstCharacterIndex = characterCount, id = tag.Substring(5).Trim('"', '\'') });
				else if (tag == "/link" && links.Count > 0)
				{
					TMP_LinkInfo last = links[links.Count - 1];
					last.linkTextLength = characterCount - last.linkTextfirstCharacterIndex;
					links[links.Count - 1] = last;
				}
				i = end;
			}
			linkInfo = links.ToArray();
			linkCount = linkInfo.Length;
		}
	}

	public static class TMP_TextUtilities
	{
		/// <summary>
		/// No layout here: the visible characters sit on one line spread evenly over the text's rect, the point is taken as a
		/// point in the text's space (a screen point for an overlay canvas; the camera is not used), and the character under it
		/// decides the link. Returns the link's index in textInfo.linkInfo, or -1.
		/// </summary>
		public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
		{
			RectTransform rt = (RectTransform)text.transform;
			Vector3 p = rt.InverseTransformPoint(position);
			Rect r = rt.rect;
			TMP_TextInfo info = text.textInfo;
			if (info.characterCount == 0 || p.x < r.x || p.x >= r.x + r.width || p.y < r.y || p.y > r.y + r.height) return -1;
			int c = (int)((p.x - r.x) / r.width * info.characterCount);
			for (int i = 0; i < info.linkCount; i++)
				if (c >= info.linkInfo[i].linkTextfirstCharacterIndex && c < info.linkInfo[i].linkTextfirstCharacterIndex + info.linkInfo[i].linkTextLength) return i;
			return -1;
		}
	}
}
