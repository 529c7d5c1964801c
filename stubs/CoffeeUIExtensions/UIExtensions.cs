// Stand-in for the UIEffect asset (namespace Coffee.UIExtensions): nothing is drawn; the effect values set are kept, a shine plays over its duration, an unmask hole fits its target.
using UnityEngine;

namespace Coffee.UIExtensions
{
	public class UIEffect : MonoBehaviour
	{
		public float effectFactor { get; set; } = 1f;
	}

	public class UIShadow : MonoBehaviour
	{
		public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
	}

	public class UIShiny : MonoBehaviour
	{
		public float effectFactor { get; set; }
		public float duration { get; set; } = 1f;
		bool playing;
		/// <summary> Sweeps the shine once: effectFactor goes from 0 to 1 over duration seconds. </summary>
		public void Play() { effectFactor = 0f; playing = true; }
		void Update()
		{
			if (!playing) return;
			effectFactor = Mathf.Min(1f, effectFactor + Time.deltaTime / duration);
			playing = effectFactor < 1f;
		}
	}

	public class Unmask : MonoBehaviour
	{
		RectTransform m_FitTarget;
		/// <summary> Setting it fits the hole onto the target, as Unmask.FitTo does: same pivot, place, rotation, scale and size. </summary>
		public RectTransform fitTarget
		{
			get { return m_FitTarget; }
			set
			{
				m_FitTarget = value;
				if (value == null) return;
				RectTransform rt = (RectTransform)transform;
				rt.pivot = value.pivot;
				rt.position = value.position;
				rt.rotation = value.rotation;
				Vector3 s1 = value.lossyScale, s2 = rt.parent != null ? rt.parent.lossyScale : Vector3.one;
				rt.localScale = new Vector3(s1.x / s2.x, s1.y / s2.y, s1.z / s2.z);
				rt.sizeDelta = new Vector2(value.rect.width, value.rect.height);
				rt.anchorMin = rt.anchorMax = new Vector2(0.5f, 0.5f);
			}
		}
	}
}
