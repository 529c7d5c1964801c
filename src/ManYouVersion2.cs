/*
 * Flies the camera along a list of Bezier splines, one leg after another, and fades a child mesh
 * of the camera in and out between legs. StartManYouVersion2 fades, saves the camera pose and
 * starts the first leg. Each leg attaches a BezierWalkerWithSpeed whose completion fades, removes
 * it, advances manYouVersion2Index and starts the next leg. After the last leg, StopManYouVersion2
 * resets the index, restores the saved pose and fires onManYouOver.
 */
using BezierSolution;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using XLua;

[Hotfix]
public class ManYouVersion2 : MonoBehaviour
{
    public Camera cam;

    public int startBlackTime;
    [Serializable]
    public struct OneManYouVersion2
    {
        public BezierSpline bezierSpline;
        public AnimationCurve animationCurve;
        public float blackTime;
    }
    public List<OneManYouVersion2> oneManYouVersion2s;
    /// <summary>
    /// Pose captured once the first fade is opaque, so StopManYouVersion2 can put the camera back.
    /// </summary>
    Vector3 oldCamPos;
    Quaternion oldCamRot;
    /// <summary>
    /// Shared by the walker callbacks to pick the current leg; reset to 0 on stop.
    /// </summary>
    int manYouVersion2Index;

    public UnityAction onManYouOver;

    public void StartManYouVersion2()
    {
        HeiYiXia(startBlackTime, delegate ()
        {
            oldCamPos = cam.transform.position;
            oldCamRot = cam.transform.rotation;
            OnManYouVersion2();
        });
    }

    public void OnManYouVersion2()
    {
        if (manYouVersion2Index < oneManYouVersion2s.Count)
        {
            BezierWalkerWithSpeed bwwt = cam.gameObject.AddComponent<BezierWalkerWithSpeed>();
            bwwt.lookAt = LookAtMode.SplineExtraData;
            bwwt.rotationLerpModifier = 100;
            bwwt.onUpdate.AddListener(delegate ()
            {
                // Speed follows the leg's curve sampled at progress, e.g. a curve value of 5 at
                // 0.5 gives speed 5 halfway along.
                bwwt.speed = oneManYouVersion2s[manYouVersion2Index].animationCurve.Evaluate(bwwt.NormalizedT);
            });
            bwwt.onPathCompleted.AddListener(delegate ()
            {
                HeiYiXia(oneManYouVersion2s[manYouVersion2Index].blackTime, delegate ()
                {
                    Destroy(cam.GetComponent<BezierWalkerWithSpeed>());
                    manYouVersion2Index++;
                    OnManYouVersion2();
                });
            });
            bwwt.spline = oneManYouVersion2s[manYouVersion2Index].bezierSpline;
        }
        else
        {
            StopManYouVersion2();
        }
    }

    /// <summary>
    /// Fades the first child MeshRenderer to alpha 1 over time, then starts fading it back to 0 and
    /// at once runs action. With time 2, action runs at 2 s while the fade-out takes 2 s more.
    /// </summary>
    public void HeiYiXia(float time, UnityAction action)
    {
        LeanTween.alpha(cam.GetComponentInChildren<MeshRenderer>().gameObject, 1, time).setOnComplete(delegate ()
        {
            LeanTween.alpha(cam.GetComponentInChildren<MeshRenderer>().gameObject, 0, time);
            action?.Invoke();
        });
    }

    public void OnStopManYouVersion2()
    {
        // Stops any fade already running on the mesh so the closing fade starts from the current
        // state.
        LeanTween.cancel(cam.GetComponentInChildren<MeshRenderer>().gameObject);
        HeiYiXia(1, delegate ()
        {
            StopManYouVersion2();
        });
    }

    public void StopManYouVersion2()
    {
        manYouVersion2Index = 0;
        Destroy(cam.GetComponent<BezierWalkerWithSpeed>());
        cam.transform.position = oldCamPos;
        cam.transform.rotation = oldCamRot;
        onManYouOver?.Invoke();
        // Cleared so the callback fires once per run and must be set again for the next one.
        onManYouOver = null;
    }
}
