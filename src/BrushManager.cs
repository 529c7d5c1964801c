/*
 * Carries a placed object under the mouse cursor. SetBrush hands it a GameObject, moves it to the
 * Selecting layer and disables its colliders. Each Update then raycasts from this camera, skipping
 * that layer, and puts the object on the surface under the cursor. In Flower_DIY it also tilts the
 * object to a surface normal estimated from three nearby rays. A lazily found static Self exposes
 * the instance, and bool_CanContinue is a flag other scripts read and clear.
 */
using UnityEngine;


public class BrushManager : MonoBehaviour
{
    private static BrushManager _Self;
    /// <summary>
    /// Returns the cached instance and searches the scene only when none is cached or the cached
    /// one was destroyed; if no BrushManager exists it logs an error and returns null.
    /// </summary>
    public static BrushManager Self
    {
        get
        {
            if (!_Self)
            {
                _Self = FindObjectOfType<BrushManager>();
                if (!_Self)
                {
                    Debug.LogError("No BrushManager");
                }
            }
            return _Self;
        }
    }
    GameObject target;
    Camera cam;
    bool begin;
    public bool bool_CanContinue = true;//可以进行下一步骤
    public bool _bool = true;

    public int raycastMask { get; private set; }
    
    void Start()
    {
        bool_CanContinue = true;
        cam = GetComponent<Camera>();
        // Every layer bit is set except Selecting; for example, with Selecting as layer 8 the mask
        // is ~256.
        raycastMask = ~(1 << LayerMask.NameToLayer("Selecting"));
    }

    void Update()
    {
        // While a target is set it is activated every frame, whichever value _bool holds.
        if (target != null)
        {
            if (_bool)
            {
                target.SetActive(true);
            }
            else
            {
                _bool = false;
                target.SetActive(true);
            }
        }

        if (target != null && begin)
        {
            Over(target);
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // A hit puts the object on the hit point; with no hit it floats 10 units along the
            // ray.
            if (Physics.Raycast(ray, out hit, float.MaxValue, raycastMask))
            {
                target.transform.position = hit.point;
            }
            else
            {
                target.transform.position = ray.GetPoint(10);
            }

            if (UIView.Self.type == ObjectData.MeshType.Flower_DIY)
            {
                if (hit.collider != null)
                {
                    // Samples three points from rays a pixel or two off the cursor; a ray that
                    // misses leaves its point at the origin.
                    Ray ray1 = cam.ScreenPointToRay(Input.mousePosition + new Vector3(1f, 0.5f, 2f));
                    RaycastHit hit1;
                    Vector3 a = new Vector3(0, 0, 0);
                    if (Physics.Raycast(ray1, out hit1, 350))
                    {
                        a = hit1.point;
                    }

                    Ray ray2 = cam.ScreenPointToRay(Input.mousePosition + new Vector3(-0.9f, -2f, -0.9f));
                    RaycastHit hit2;
                    Vector3 b = new Vector3(0, 0, 0);
                    if (Physics.Raycast(ray2, out hit2, 350))
                    {
                        b = hit2.point;
                    }

                    Ray ray3 = cam.ScreenPointToRay(Input.mousePosition + new Vector3(1.2f, -0.7f, -0.04f));
                    RaycastHit hit3;
                    Vector3 c = new Vector3(0, 0, 0);
                    if (Physics.Raycast(ray3, out hit3, 350))
                    {
                        c = hit3.point;
                    }

                    // (m, n, p) is the cross product (b − a) × (c − a), the normal of the plane
                    // through the three points.
                    float m = (b.y - a.y) * (c.z - a.z) - (c.y - a.y) * (b.z - a.z);
                    float n = (c.x - a.x) * (b.z - a.z) - (b.x - a.x) * (c.z - a.z);
                    float p = (b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y);

                    target.transform.up = new Vector3(m, n, p);

                    Vector3 tt = cam.transform.position - target.transform.position;
                    // A negative dot product means the normal points away from the camera, so it
                    // is flipped; e.g. normal (0,1,0) with the camera below gives tt.y < 0, and up
                    // becomes (0,−1,0).
                    if (tt.x * m + tt.y * n + tt.z * p < 0)
                    {
                        target.transform.up = -target.transform.up;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Starts carrying go; begin stays set, so Update keeps moving it from then on.
    /// </summary>
    public void SetBrush(GameObject go)
    {
        target = go;
        ObjManager.Instance().SetLayer(target, LayerMask.NameToLayer("Selecting"));
        begin = true;

        SetBoxCollider(target, false);
    }
    /// <summary>
    /// Enables or disables every MeshCollider and BoxCollider on go and its children;
    /// GetComponentsInChildren already includes go itself.
    /// </summary>
    void SetBoxCollider(GameObject go, bool show)
    {
        MeshCollider box = go.GetComponent<MeshCollider>();
        if (box != null)
        {
            box.enabled = show;
        }

        MeshCollider[] boxs = go.GetComponentsInChildren<MeshCollider>();
        for (int i = 0; i < boxs.Length; i++)
        {
            boxs[i].enabled = show;
        }

        BoxCollider box_ = go.GetComponent<BoxCollider>();
        if (box_ != null)
        {
            box_.enabled = show;
        }

        BoxCollider[] boxs_ = go.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < boxs_.Length; i++)
        {
            boxs_[i].enabled = show;
        }
    }

    /// <summary>
    /// For Props_Led objects, calls LoadMovie on the UIMovie on the object or its children; Update
    /// runs this every frame while carrying.
    /// </summary>
    void Over(GameObject go)
    {
        if(go.GetComponent<ObjectData>() != null && go.GetComponent<ObjectData>().type ==  ObjectData.MeshType.Props_Led)
        {
            UIMovie m = go.GetComponent<UIMovie>();
            if(m == null)
                m = go.GetComponentInChildren<UIMovie>();
            if(m)m.LoadMovie();
        }
    }

}
