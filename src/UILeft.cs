/*
 * Repositions this panel and two other objects every frame from state_2: true uses fixed x values,
 * while false tracks ShowLine's lock_left plus 123 and moves top2 to x 1007.
 */
using UnityEngine;

public class UILeft : MonoBehaviour
{
	public static UILeft Self;

	public GameObject top;

	public GameObject top2;

	public bool state_2 = true;

	private void Awake()
	{
		Self = this;
	}

	private void Start()
	{
		state_2 = true;
	}
	private void Update()
	{
		if (state_2)
		{
			base.transform.localPosition = new Vector3(-837f, base.transform.localPosition.y, base.transform.localPosition.z);
		}
		else
		{
			base.transform.localPosition = new Vector3(ShowLine.Self.lock_left.transform.localPosition.x + 123f, base.transform.localPosition.y, base.transform.localPosition.z);
		}
		top.transform.localPosition = new Vector3(-873f, top.transform.localPosition.y, top.transform.localPosition.z);
		if (state_2)
		{
			// Unlike the panel and top, top2 has all three coordinates overwritten, so its y and z
			// are fixed too.
			top2.transform.localPosition = new Vector3(400f, -63.4f, 0f);
		}
		else
		{
			top2.transform.localPosition = new Vector3(1007f, -63.4f, 0f);
		}
	}
}
