/*
 * Runs camera tours and timed scene changes for a scene described by a OneSceneData component.
 * Most changes are stored as entries holding a string value and a list of objects;
 * ParseMyEventDoThing reads each after an optional delay and switches objects on or off or changes
 * lights, audio, transforms, colours, shaders, material properties or ambient settings. Every
 * camera cut goes through ZhuanChang, which fades an overlay mesh under the main camera to opaque,
 * runs a callback, then fades it out again. StopDo is shared by every stop path: it ends all
 * coroutines on this component and all LeanTween tweens, so stopping one sequence also drops any
 * pending delayed entries and running fades. Entries with two alternative values choose one by
 * oneSceneData.isMingChang, which To sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;






public class OneSceneDataPlay : ShowHideObject
{
    /// <summary>
    /// Whatever is assigned in the Inspector is replaced in Awake by the first OneSceneData found
    /// in the scene.
    /// </summary>
    public OneSceneData oneSceneData;

    Transform cam;
    /// <summary>
    /// Instanced material of the overlay mesh; only OnDestroy uses it, to make the overlay
    /// transparent again.
    /// </summary>
    Material matZhuanChang;


    /// <summary>
    /// Degrees added per frame while orbiting, so a full turn takes fewer seconds at higher frame
    /// rates.
    /// </summary>
    [Header("旋转速度")]
    public float roundSpeed = 1;

    [Header("起点到终点的时间")]
    public float moveTime = 10;
    [Header("围绕着转的时间")]
    public float roundTime = 10;
    /// <summary>
    /// Countdown for the current orbit step, reloaded from roundTime before the tour and after each
    /// orbit.
    /// </summary>
    float roundTimeOld;
    /// <summary>
    /// Length of each half of the ZhuanChang fade, so one full cut takes twice this value.
    /// </summary>
    [Header("黑一下的时间")]
    public float zhuanChangTime = 1.5f;

    /// <summary>
    /// Camera pose saved when a tour starts; StopManYou restores whatever pose was saved last.
    /// </summary>
    Vector3 oldCamPos;
    Quaternion oldCamRot;

    bool isManYou;
    public bool IsManYou { get => isManYou; private set => isManYou = value; }
    bool isHunLiTiYan;
    public bool IsHunLiTiYan { get => isHunLiTiYan; private set => isHunLiTiYan = value; }
    /// <summary>
    /// Finds the scene data and the camera, then reapplies the stored mode so the scene matches
    /// isMingChang from the start.
    /// </summary>
    public void Awake()
    {
        oneSceneData = FindObjectOfType<OneSceneData>();

        cam = Camera.main.transform;
        // Takes the first MeshRenderer under the main camera; ZhuanChang fades that same object,
        // so the camera needs exactly this overlay as its first child mesh.
        matZhuanChang = cam.GetComponentInChildren<MeshRenderer>().material;
        To(oneSceneData.isMingChang);
    }

    /// <summary>
    /// Always tours oneSceneData.manYous; ac runs once the tour has played to the end.
    /// </summary>
    public void DoManYouStart(Action ac)
    {
        StartCoroutine(DoManYou(oneSceneData.manYous, ac));
    }

    /// <summary>
    /// 切换明场和暗场
    /// </summary>
    public void To(bool isToMingChang)
    {
        // Set before the loop so the delayed entries below read the new mode when they pick
        // between their two values.
        oneSceneData.isMingChang = isToMingChang;
        for (int i = 0; i < oneSceneData.mapzz.Count; i++)
        {
            // An empty value would make ParseMyEventDoThing return without acting, so empty
            // entries are switched here instead: shown in one mode, hidden in the other.
            if (string.IsNullOrEmpty(oneSceneData.mapzz[i].value))
            {
                for (int ii = 0; ii < oneSceneData.mapzz[i].objs.Count; ii++)
                {
                    if (oneSceneData.mapzz[i].objs[ii])
                        oneSceneData.mapzz[i].objs[ii].SetActive(isToMingChang);
                }
            }
            else if (oneSceneData.mapzz[i].value == "0")
            {
                // Entries valued "0" do the opposite of empty ones, e.g. To(true) hides them and
                // To(false) shows them.
                for (int ii = 0; ii < oneSceneData.mapzz[i].objs.Count; ii++)
                {
                    if (oneSceneData.mapzz[i].objs[ii])
                        oneSceneData.mapzz[i].objs[ii].SetActive(!isToMingChang);
                }
            }
            else
            {
                // Any other value, including "1", runs as a command 0.1 seconds later; "1" shows
                // its objects in both modes.
                StartCoroutine(ParseMyEventDoThing(oneSceneData.mapzz[i], 0.1f));
            }
        }
    }

    //漫游
    public IEnumerator DoManYou(ManYou manYous, Action ac = null)
    {
        // One instance is reused for every orbit frame.
        WaitForEndOfFrame ieof = new WaitForEndOfFrame();

        IsManYou = true;

        for (int i = 0; i < manYous.manYouStart.Count; i++)
        {
            // Start entries wait zhuanChangTime, roughly when the first fade has covered the
            // screen.
            StartCoroutine(ParseMyEventDoThing(manYous.manYouStart[i], zhuanChangTime));
        }

        oldCamPos = cam.position;
        oldCamRot = cam.rotation;
        // Reload the orbit countdown in case an earlier tour was stopped partway.
        roundTimeOld = roundTime;


        for (int i = 0; i < manYous.manYous.Count; i++)
        {
            // Gives each iteration its own index for the lambdas passed to ZhuanChang and
            // LeanTween.
            var ii = i;

            // An orbit step places the camera at zhongDian looking at focus, then circles it
            // around a vertical axis through qiShiDian.
            if (manYous.manYous[ii].isRound)
            {
                // The yield lasts one fade half, so the orbit starts while the overlay is fading
                // out.
                yield return StartCoroutine(ZhuanChang(() =>
                {
                    cam.position = manYous.manYous[ii].zhongDian.position;
                    cam.LookAt(manYous.manYous[ii].focus);
                }));

                // With roundTime 10 this runs about 10 seconds plus one extra frame, because the
                // test comes before the subtraction.
                while (roundTimeOld >= 0)
                {
                    yield return ieof;
                    roundTimeOld -= Time.deltaTime;


                    // isZhengRound chooses the direction: positive degrees when true, negative
                    // otherwise.
                    if (manYous.manYous[ii].isZhengRound)
                        cam.RotateAround(manYous.manYous[ii].qiShiDian.position, Vector3.up, roundSpeed);
                    else
                        cam.RotateAround(manYous.manYous[ii].qiShiDian.position, Vector3.up, -roundSpeed);

                }
                roundTimeOld = roundTime;
            }
            else
            {

                // A move step starts at qiShiDian and glides to zhongDian over moveTime.
                yield return StartCoroutine(ZhuanChang(() =>
                {
                    cam.position = manYous.manYous[ii].qiShiDian.position;
                    cam.LookAt(manYous.manYous[ii].focus);
                }));

                LeanTween.move(cam.gameObject, manYous.manYous[ii].zhongDian.position, moveTime).setOnUpdate((float f) =>
                {
                    // Re-aims at focus on every tween update so the camera stays on it while it
                    // moves.
                    cam.LookAt(manYous.manYous[ii].focus);
                });
                // Waiting the tween's full length keeps the next step from starting mid-move.
                yield return new WaitForSeconds(moveTime);
            }
        }

        // No yield comes between this call and ac, so ac runs in the same step that ends the tour.
        StopManYou();

        if (ac != null) ac();
    }
    /// <summary>
    /// Ends a tour at any point: everything running is cut off, then one fade restores the camera
    /// and runs the end entries.
    /// </summary>
    public void StopManYou(Action action = null)
    {
        // Must come before the StartCoroutine below, or StopAllCoroutines would also end the
        // restore fade.
        StopDo();
        StartCoroutine(ZhuanChang(() =>
        {
            cam.position = oldCamPos;
            cam.rotation = oldCamRot;

            // action runs after the camera is restored and before the end entries are queued.
            if (action != null) action();
            // End entries come from oneSceneData.manYous, not from the ManYou passed to DoManYou.
            for (int i = 0; i < oneSceneData.manYous.manYouEnd.Count; i++)
            {
                StartCoroutine(ParseMyEventDoThing(oneSceneData.manYous.manYouEnd[i]));
            }
        }));
        // Cleared at once, before the fade has finished.
        IsManYou = false;
    }
    public void StopDo()
    {
        StopAllCoroutines();
        LeanTween.cancelAll();

        LiuGuangDo.isC = false;
    }


    /// <summary>
    /// Starts the timed animations and button entries only after the fade-in completes, so they
    /// begin behind a covered screen.
    /// </summary>
    public void StartHunLiTiYan()
    {
        StartCoroutine(ZhuanChang(() =>
        {
            IsHunLiTiYan = true;
            for (int i = 0; i < oneSceneData.hunLiTiYan.anims.Count; i++)
            {
                StartCoroutine(OneTiYan(oneSceneData.hunLiTiYan.anims[i]));
            }

            for (int i = 0; i < oneSceneData.hunLiTiYan.myButtonClickedss.Count; i++)
            {
                for (int ii = 0; ii < oneSceneData.hunLiTiYan.myButtonClickedss[i].ess.Count; ii++)
                {
                    // Each group's entries share that group's delay time.
                    StartCoroutine(ParseMyEventDoThing(oneSceneData.hunLiTiYan.myButtonClickedss[i].ess[ii], oneSceneData.hunLiTiYan.myButtonClickedss[i].time));
                }
            }
        }));
    }
    public Action stopTiYanAction;
    /// <summary>
    /// Stopping also cancels any pending OneTiYan or delayed entries, since StopDo ends every
    /// coroutine on this component.
    /// </summary>
    public void StopTiYan()
    {
        StopDo();
        // StopDo has cancelled any fade still running, so the overlay fades back out from where it
        // stopped.
        LeanTween.alpha(cam.GetComponentInChildren<MeshRenderer>().gameObject, 0, zhuanChangTime);

        // Rotations in OneTiYan run on Rucrede.Tween rather than LeanTween, so cancelAll does not
        // reach them and they are stopped here.
        for (int i = 0; i < Rucrede.Tween.Tweens.Count; i++)
        {
            Rucrede.Tween.Tweens[i].Stop();
        }

        // End entries are started after StopDo, so they are not cut off by it.
        for (int i = 0; i < oneSceneData.hunLiTiYan.end.Count; i++)
        {
            StartCoroutine(ParseMyEventDoThing(oneSceneData.hunLiTiYan.end[i]));
        }

        IsHunLiTiYan = false;

        if (stopTiYanAction != null) stopTiYanAction();
    }
    /// <summary>
    /// Reads one entry: an empty value does nothing, "0" hides, "1" shows, and anything else is a
    /// comma-separated command whose first part names the action.
    /// </summary>
    public IEnumerator ParseMyEventDoThing(MingAnPeiZhii mewt, float _t = 0)
    {
        // Returns before the delay, so an empty entry costs no wait.
        if (string.IsNullOrEmpty(mewt.value))
        {
            yield break;
        }

        yield return new WaitForSeconds(_t);

        if (mewt.value == "0")
        {
            for (int i = 0; i < mewt.objs.Count; i++)
            {
                if (mewt.objs[i])
                    mewt.objs[i].SetActive(false);
            }
        }
        else if (mewt.value == "1")
        {
            // Only the show branch checks the list itself; the others expect objs to be present.
            if (mewt.objs != null)
            {
                for (int i = 0; i < mewt.objs.Count; i++)
                {
                    if (mewt.objs[i])
                        mewt.objs[i].SetActive(true);
                }
            }
        }
        else if (mewt.value == "停止婚礼体验")
        {
            // This value ends the timed animations through StopTiYan, which also ends every other
            // coroutine here, pending entries included.
            StopTiYan();
        }
        else
        {
            var str2 = mewt.value.Split(',');

            switch (str2[0])
            {
                case "ld":
                    // "ld,0.5" sets every light to 0.5; "ld,0.5,1.2" gives 1.2 when isMingChang is
                    // true and 0.5 otherwise. Other part counts change nothing.
                    if (str2.Length == 2)
                    {
                        for (int i = 0; i < mewt.objs.Count; i++)
                        {
                            mewt.objs[i].GetComponent<Light>().intensity = float.Parse(str2[1]);
                        }
                    }
                    else if (str2.Length == 3)
                    {
                        for (int i = 0; i < mewt.objs.Count; i++)
                        {
                            mewt.objs[i].GetComponent<Light>().intensity = oneSceneData.isMingChang ? float.Parse(str2[2]) : float.Parse(str2[1]);
                        }
                    }
                    break;
                case "au":
                    // When IsJingYinMode returns true, audio commands are ignored; otherwise 0
                    // stops, 1 plays and 2 pauses, skipping objects with no AudioSource.
                    if (!ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.IsJingYinMode())
                    {
                        if (str2[1] == "0")
                        {
                            for (int i = 0; i < mewt.objs.Count; i++)
                            {
                                if (mewt.objs[i] && mewt.objs[i].GetComponent<AudioSource>())
                                    mewt.objs[i].GetComponent<AudioSource>().Stop();
                            }
                        }
                        else if (str2[1] == "1")
                        {
                            for (int i = 0; i < mewt.objs.Count; i++)
                            {
                                if (mewt.objs[i] && mewt.objs[i].GetComponent<AudioSource>())
                                    mewt.objs[i].GetComponent<AudioSource>().Play();
                            }
                        }
                        else if (str2[1] == "2")
                        {
                            for (int i = 0; i < mewt.objs.Count; i++)
                            {
                                if (mewt.objs[i] && mewt.objs[i].GetComponent<AudioSource>())
                                    mewt.objs[i].GetComponent<AudioSource>().Pause();
                            }
                        }
                    }
                    break;
                case "zz":
                    // Enables or disables a ZiZhuan component; every object must have one.
                    if (str2[1] == "0")
                    {
                        for (int i = 0; i < mewt.objs.Count; i++)
                        {
                            mewt.objs[i].GetComponent<ZiZhuan>().enabled = false;
                        }
                    }
                    else if (str2[1] == "1")
                    {
                        for (int i = 0; i < mewt.objs.Count; i++)
                        {
                            mewt.objs[i].GetComponent<ZiZhuan>().enabled = true;
                        }
                    }
                    break;
                // "p", "r" and "s" need three numbers, e.g. "p,0,1.5,0" sets local position
                // (0,1.5,0); rotation takes Euler degrees.
                case "p":
                    for (int i = 0; i < mewt.objs.Count; i++)
                    {
                        if (mewt.objs[i])
                            mewt.objs[i].transform.localPosition = new Vector3(float.Parse(str2[1]), float.Parse(str2[2]), float.Parse(str2[3]));
                    }
                    break;
                case "r":
                    for (int i = 0; i < mewt.objs.Count; i++)
                    {
                        if (mewt.objs[i])
                            mewt.objs[i].transform.localRotation = Quaternion.Euler(float.Parse(str2[1]), float.Parse(str2[2]), float.Parse(str2[3]));
                    }
                    break;
                case "s":
                    for (int i = 0; i < mewt.objs.Count; i++)
                    {
                        if (mewt.objs[i])
                            mewt.objs[i].transform.localScale = new Vector3(float.Parse(str2[1]), float.Parse(str2[2]), float.Parse(str2[3]));
                    }
                    break;
                case "col":
                    // White is used when the part count is neither 2 nor 3.
                    Color c = Color.white;

                    if (str2.Length == 2)
                    {
                        // ParseV3Color gives a Color for hex text such as "FF8800"; the cast needs
                        // that form.
                        c = (Color)ParseV3Color(str2[1]);
                    }
                    else if (str2.Length == 3)
                    {
                        c = oneSceneData.isMingChang ? (Color)ParseV3Color(str2[2]) : (Color)ParseV3Color(str2[1]);
                    }

                    for (int i = 0; i < mewt.objs.Count; i++)
                    {
                        Renderer[] mrs = mewt.objs[i].GetComponentsInChildren<Renderer>();
                        for (int ii = 0; ii < mrs.Length; ii++)
                        {
                            // Renderers named NoSet keep their colour, letting single parts inside
                            // a tinted object be excluded.
                            if (mrs[ii].name == "NoSet")
                                continue;

                            for (int iii = 0; iii < mrs[ii].materials.Length; iii++)
                            {
                                // _Color is preferred over _TintColor; materials with neither keep
                                // their colour.
                                if (mrs[ii].materials[iii].HasProperty("_Color"))
                                    mrs[ii].materials[iii].color = c;
                                else if (mrs[ii].materials[iii].HasProperty("_TintColor"))
                                    mrs[ii].materials[iii].SetColor("_TintColor", c);
                            }
                        }


                        // Lights under the object take the same colour as its materials.
                        Light[] ls = mewt.objs[i].GetComponentsInChildren<Light>();
                        for (int ii = 0; ii < ls.Length; ii++)
                        {
                            ls[ii].color = c;
                        }
                    }
                    break;
                case "field":
                    for (int i = 0; i < mewt.objs.Count; i++)
                    {
                        if (mewt.objs[i])
                            mewt.objs[i].GetComponent<Camera>().fieldOfView = float.Parse(str2[1]);
                    }
                    break;
                case "sha":
                    for (int i = 0; i < mewt.objs.Count; i++)
                    {
                        Renderer[] mrs = mewt.objs[i].GetComponentsInChildren<Renderer>();
                        for (int ii = 0; ii < mrs.Length; ii++)
                        {
                            for (int iii = 0; iii < mrs[ii].materials.Length; iii++)
                            {
                                // Every material under the object gets the shader whose name is
                                // the second part.
                                mrs[ii].materials[iii].shader = Shader.Find(str2[1]);
                            }
                        }
                    }
                    break;
                case "mat":
                    for (int i = 0; i < mewt.objs.Count; i++)
                    {
                        Renderer[] mrs = mewt.objs[i].GetComponentsInChildren<Renderer>();
                        for (int ii = 0; ii < mrs.Length; ii++)
                        {
                            for (int iii = 0; iii < mrs[ii].materials.Length; iii++)
                            {
                                // Form is "mat,type,property,value", e.g. "mat,f,_Glossiness,0.5".
                                // For tex the value is an index into oneSceneData.texs; v2o and v2s
                                // take x,y, e.g. "mat,v2s,_MainTex,2,2".
                                switch (str2[1])
                                {
                                    case "i":
                                        mrs[ii].materials[iii].SetInt(str2[2], int.Parse(str2[3]));
                                        break;
                                    case "f":
                                        mrs[ii].materials[iii].SetFloat(str2[2], float.Parse(str2[3]));
                                        break;
                                    case "col":
                                        mrs[ii].materials[iii].SetColor(str2[2], (Color)ParseV3Color(str2[3]));
                                        break;
                                    case "tex":
                                        mrs[ii].materials[iii].SetTexture(str2[2], oneSceneData.texs[int.Parse(str2[3])]);
                                        break;
                                    case "v2o":
                                        mrs[ii].materials[iii].SetTextureOffset(str2[2], new Vector2(float.Parse(str2[3]), float.Parse(str2[4])));
                                        break;
                                    case "v2s":
                                        mrs[ii].materials[iii].SetTextureScale(str2[2], new Vector2(float.Parse(str2[3]), float.Parse(str2[4])));
                                        break;
                                    default:
                                        Debug.LogError("!!!!!!!!!!");
                                        break;
                                }
                            }
                        }
                    }
                    break;
                case "rsai":
                    if (str2.Length == 2)
                    {
                        // Ambient settings are global, so the object list is not used here.
                        RenderSettings.ambientIntensity = float.Parse(str2[1]);
                    }
                    else if (str2.Length == 3)
                    {
                        RenderSettings.ambientIntensity = oneSceneData.isMingChang ? float.Parse(str2[2]) : float.Parse(str2[1]);
                    }
                    break;
                case "rsalc":
                    if (str2.Length == 2)
                    {
                        RenderSettings.ambientLight = (Color)ParseV3Color(str2[1]);
                    }
                    else if (str2.Length == 3)
                    {
                        RenderSettings.ambientLight = oneSceneData.isMingChang ? (Color)ParseV3Color(str2[2]) : (Color)ParseV3Color(str2[1]);
                    }
                    break;
                default:
                    // Unknown commands log once per object with the delay, object name and value;
                    // an empty list logs nothing.
                    for (int i = 0; i < mewt.objs.Count; i++)
                    {
                        Debug.LogError(string.Format("!\t{0}\t{1}\t{2}\t!", _t, mewt.objs[i].name, mewt.value));
                    }
                    break;
            }

        }
    }

    /// <summary>
    /// Fades the overlay to opaque over zhuanChangTime, runs action while covered, then fades out
    /// over the same time.
    /// </summary>
    public IEnumerator ZhuanChang(Action action = null)
    {
        LeanTween.alpha(cam.GetComponentInChildren<MeshRenderer>().gameObject, 1f, zhuanChangTime).setOnComplete(() =>
        {
            if (action != null) action();

            LeanTween.alpha(cam.GetComponentInChildren<MeshRenderer>().gameObject, 0, zhuanChangTime);
        });

        // The caller resumes after one half, about when action runs, while the fade-out is still
        // going.
        yield return new WaitForSeconds(zhuanChangTime);
    }


    /// <summary>
    /// Waits startTime and animates every object over endTime minus startTime, e.g. 2 and 5 give a
    /// three-second tween that begins two seconds after the call.
    /// </summary>
    public IEnumerator OneTiYan(OneMyAnim one)
    {
        yield return new WaitForSeconds(one.startTime);

        switch (one.animType)
        {
            case ObjAnimType.移动:
                for (int i = 0; i < one.objs.Count; i++)
                {
                    // Moves and scales need endValve as three comma-separated numbers so
                    // ParseV3Color returns a Vector3.
                    LeanTween.moveLocal(one.objs[i], (Vector3)ParseV3Color(one.endValve), one.endTime - one.startTime).setEase(one.leanType);
                }
                break;
            case ObjAnimType.旋转:
                for (int i = 0; i < one.objs.Count; i++)
                {
                    GameObject o = one.objs[i];
                    // Rotation tweens from the current local rotation to the Euler angles in
                    // endValve, applying each value through the callback.
                    Rucrede.Tween.to(o.transform.localRotation, Quaternion.Euler((Vector3)ParseV3Color(one.endValve)), one.endTime - one.startTime, one.leanType, tween =>
                    {
                        o.transform.localRotation = (Quaternion)tween.Value;
                    }, null);
                }
                break;
            case ObjAnimType.缩放:
                for (int i = 0; i < one.objs.Count; i++)
                {
                    LeanTween.scale(one.objs[i], (Vector3)ParseV3Color(one.endValve), one.endTime - one.startTime).setEase(one.leanType);
                }
                break;
            case ObjAnimType.颜色:
                for (int i = 0; i < one.objs.Count; i++)
                {
                    // The colour case needs endValve in hex form; each child light fades from its
                    // own current colour.
                    Light[] ls = one.objs[i].GetComponentsInChildren<Light>();
                    for (int ii = 0; ii < ls.Length; ii++)
                    {
                        // A local copy per light gives each update callback its own light.
                        var l = ls[ii];
                        LeanTween.value(one.objs[i], l.color, (Color)ParseV3Color(one.endValve), one.endTime - one.startTime).setEase(one.leanType).setOnUpdateColor(c =>
                        {
                            l.color = c;
                        });
                    }

                    // The object's material colour fades to the same target alongside its lights.
                    LeanTween.color(one.objs[i], (Color)ParseV3Color(one.endValve), one.endTime - one.startTime).setEase(one.leanType);
                }
                break;
            default:
                Debug.LogError("!!!!!!!!!!!!!!!!!!!!");
                break;
        }
    }

    /// <summary>
    /// Returns Color, Vector3, Vector2 or null, so callers must cast to the type their string
    /// format yields.
    /// </summary>
    public object ParseV3Color(string str)
    {
        Color c;
        // Hex is tried first with a "#" prefix added, so "FF0000" parses as red; text with commas
        // fails here and falls through.
        if (ColorUtility.TryParseHtmlString("#" + str, out c)) return c;

        var ss = str.Split(',');
        if (ss.Length == 3)
        {
            // "1,2,3" gives Vector3(1,2,3) and "1,2" gives Vector2(1,2).
            return new Vector3(float.Parse(ss[0]), float.Parse(ss[1]), float.Parse(ss[2]));
        }
        else if (ss.Length == 2)
        {
            return new Vector2(float.Parse(ss[0]), float.Parse(ss[1]));
        }

        return null;
    }



    public void OnDestroy()
    {
        // Leaves the overlay material fully transparent when this component is destroyed.
        if (matZhuanChang)
            matZhuanChang.color = Color.clear;
    }
}
