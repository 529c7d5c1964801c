using UnityEngine;
using XLua;

[Hotfix]
public class ScaleSet : MonoBehaviour {

    public float intensitySpeed = 0.5f;

    /// <summary>
    /// Grows the object to 1.2 times its size over intensitySpeed seconds, then ping-pongs back and
    /// forth forever.
    /// </summary>
    private void Start() {
        //LeanTween.value 原理和我之前闪烁一样 都是基于原来的缩放在加自带的功能：lopPingPong 函数：一直缩放 和 Ease曲线 类型:LeanTweenType.easeInOutCirc 从节奏上更自然

        LeanTween.scale(this.gameObject, Vector3.one * 1.2f, intensitySpeed).setLoopPingPong().setEase(LeanTweenType.easeInOutCirc);   //设置缩放 （ 对象,缩放比例,时间
    }
}
