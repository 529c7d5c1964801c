// Stand-in for the MegaFiers asset: MegaBend and MegaModifyObject keep the settings src/ gives them (no mesh deformation).
using UnityEngine;

public enum MegaAxis { X = 0, Y = 1, Z = 2 }

public class MegaModifyObject : MonoBehaviour
{
	public bool recalcCollider;
	public bool dynamicMesh;
}

[RequireComponent(typeof(MegaModifyObject))]
public class MegaModifier : MonoBehaviour
{
	void Awake()
	{
		if (GetComponent<MegaModifyObject>() == null) gameObject.AddComponent<MegaModifyObject>();
	}
}

public class MegaBend : MegaModifier
{
	public float angle;
	public MegaAxis axis = MegaAxis.X;
}
