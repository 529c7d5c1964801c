using UnityEngine;
using XLua;

/// <summary>
/// Fades the mesh material's alpha back and forth between imin and imax forever.
/// </summary>
[Hotfix]
public class Flicker : MonoBehaviour {
    /// <summary>
    /// 最小强度
    /// </summary>
    public float imin = 0.88f;
    /// <summary>
    /// 最大强度
    /// </summary>
    public float imax = 3.3f;
    /// <summary>
    /// 强度缓动速度
    /// </summary>
    public float intensitySpeed = 1.2f;
    /// <summary>
    /// 判断协程是否调起
    /// </summary>
    public static bool isC = false;

    /// <summary>
    /// Update calls Start again while isC is false, so isC must be set after the first tween
    /// begins.
    /// </summary>
    private void Start() {
        Shan1();//开始的时候是亮的状态
        isC = true;//协程调起
    }

    /// <summary>
    /// 闪烁1
    /// </summary>
    private void Shan1() {
        // Fades alpha up from imin to imax over intensitySpeed seconds, then hands off to Shan2.
        LeanTween.value(gameObject, imin, imax, intensitySpeed).setOnUpdate(//在值更新(过程)时调用。适用于匿名方法,&#8220;float f&#8221;这个是一个自变量。把当前的动态值赋值给f
           (float f) =>   //Action实例 1个入参 表示生命周期内的当前值
           {
               // Accessing .material gives this renderer its own material instance, so other
               // objects sharing it stay untouched.
               var m = GetComponent<MeshRenderer>().material;
               // Particle-style shaders keep tint in _TintColor; other shaders use the main
               // color's alpha.
               if (m.HasProperty("_TintColor"))      //如果当前材质(Material)上有_TintColor属性。_TintColor！属性
               {
                   //Color 直接取得当前材质的tintColor,
                   //使用方法public Color GetColor(string name);                  // 获取颜色 实例rendererer.material.GetColor("_Color");
                   Color co = m.GetColor("_TintColor");
                   co.a = f;   //将之前取得的当前生命周期内的动态值赋值给当前材质
                   m.SetColor("_TintColor", co);    //【方法】 设置颜色 实例（名”name”,co）
               }
               else
               {
                   var co = m.color;
                   co.a = f;
                   m.color = co;
               }
           }).setOnComplete(     //Action实例 0个入参, void 无返回值 在值更新结束后调用。适用于匿名方法，没什么好解释的
            () =>
            {
                Shan2();    //亮第2次
            }
        );
    }

    /// <summary>
    /// 闪烁2
    /// </summary>
    private void Shan2() {
        // Mirror of Shan1, fading from imax back to imin; each completion starts the other, making
        // an endless loop.
        LeanTween.value(gameObject, imax, imin, intensitySpeed).setOnUpdate(
          (float f) =>
          { //方法，和刚刚一样
              var m = GetComponent<MeshRenderer>().material;   //获取MeshRenderer
              if (m.HasProperty("_TintColor")) {
                  var co = m.GetColor("_TintColor");
                  co.a = f;
                  m.SetColor("_TintColor", co);
              } else {
                  var co = m.color;
                  co.a = f;
                  m.color = co;
              }
          }).setOnComplete(() => {
              Shan1();    //亮第一次
          });   //再次播放动画
    }

    /// <summary>
    /// isC is static, so one instance's Start can keep every other instance from restarting here.
    /// </summary>
    private void Update() {
        if (!isC) {
            Start();
        }
    }

    /// <summary>
    /// 对象销毁时结束Tween协程
    /// </summary>
    public void OnDestroy() {
        LeanTween.cancel(gameObject);
    }
}
