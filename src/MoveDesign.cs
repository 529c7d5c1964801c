/*
 * Camera and cursor control for the scene viewer. OnGUI sets cursor visibility from the walk,
 * god-view and menu flags. Update adds or removes layer 8 in the camera's culling mask based on
 * TopUI's quick-set flag. In top view, it also keeps the main camera's height within a band above
 * the object named MainScene: 30 to 150 units in mode 0, and 10 to 300 in modes 1 and 2. All modes
 * share the last in-band position saved in vec_cam_R_y.
 */
using UnityEngine;
using XLua;

[Hotfix]
public class MoveDesign : MonoBehaviour {

    /*---------角色相关信息-------------*/
    public float speed = 5f;

    public float sensitivityX = 10;
    public float sensitivityY = 10;

    public float minimumY = -60f;
    public float maximumY = 60f;

    public Camera cam;

    public bool ifOn = false;          //人物行走模式
    public bool ifOn_assist = false;  //上帝视角
    public bool ifOnMenuWhenAssist = false; //上帝视角下菜单状态
    public int mode_tool = 0;           // * 模式 0漫游模式 1俯视图 2飞行视图
    public GameObject barrier;          // * 当前的障碍物
    public bool ifOnAssistTool = false;    // * 上帝模式是否可以拖动物体

    Vector3 vec_cam_R;      //记录旋转时摄像机相对位置
    Vector3 vec_cam_R_y;      //记录旋转时摄像机相对位置(只计算y)

    // Use this for initialization
    private void Awake() {
        // Turning the camera object off and on again runs its disable and enable callbacks once,
        // before Start.
        cam.gameObject.SetActive(false);
        cam.gameObject.SetActive(true);
    }

    private void Start() {
        // A saved Speed preference overrides the inspector value; without the key, the default of
        // 5 stays.
        if (PlayerPrefs.HasKey("Speed"))
            speed = PlayerPrefs.GetFloat("Speed");
    }

    private void OnGUI() {
        #region 鼠标控制

        if (ifOn) {
            //隐藏光标
            Cursor.visible = false;
        }
        // In this case the cursor is shown when walk mode is off and hidden when it is on.
        if (ifOn_assist && !ifOnMenuWhenAssist && mode_tool == 0)
            Cursor.visible = !ifOn;

        // Checked last, so an open menu in god view shows the cursor whatever the earlier checks
        // set.
        if (ifOnMenuWhenAssist)
            Cursor.visible = true;

        #endregion 鼠标控制
    }

    // Update is called once per frame
    private void Update() {
        // While quick-set is on, layer 8 is hidden from the camera and the mode handling below is
        // skipped for the frame.
        if (TopUI.Self.isQuickSet) {
            this.cam.cullingMask &= ~(1 << 8);
            return;
        } else {
            this.cam.cullingMask |= 1 << 8;
        }
        // Modes 1 and 2 both force god view and use ScrollMove's wider 10 to 300 band.
        if (mode_tool == 1) {
            this.ifOn_assist = true;
            ScrollMove();
        } else if (mode_tool == 2) {
            this.ifOn_assist = true;
            ScrollMove();
        } else if (mode_tool == 0) {
            if (TopUI.Self.ifTopView) {//上帝模式
                Vector3 mainScene_v = GameObject.Find("MainScene").transform.position;

                Vector3 d = Camera.main.transform.position - mainScene_v;
                //鼠标滚轮
                if (d.y < 150 && d.y > 30) {
                    vec_cam_R_y = Camera.main.transform.position;
                } else {
                    // Outside the band the camera snaps back to the last height seen inside it, held
                    // within the band (a height never seen, or saved in mode 1 or 2, may lie outside).
                    Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Mathf.Clamp(vec_cam_R_y.y, mainScene_v.y + 30, mainScene_v.y + 150), Camera.main.transform.position.z);
                }
            }
        }
    }

    //鼠标滚轮拉近拉远
    public void ScrollMove() {
        if (TopUI.Self.ifTopView) {
            Vector3 v = this.gameObject.transform.position;

            Vector3 mainScene_v = GameObject.Find("MainScene").transform.position;

            Vector3 d = Camera.main.transform.position - mainScene_v;
            //鼠标滚轮
            if (d.y < 300 && d.y > 10) {
                vec_cam_R_y = Camera.main.transform.position;
            } else {
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Mathf.Clamp(vec_cam_R_y.y, mainScene_v.y + 10, mainScene_v.y + 300), Camera.main.transform.position.z);
            }
        }
    }

    public void SetRotationViewMode() {
        TopUI.Self.ifTopView = false;
    }
}
