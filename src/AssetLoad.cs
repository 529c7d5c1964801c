using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary> 按排队顺序把请求的材质用到场景上：天空盒材质换天空，其余铺到地板 </summary>
public class AssetLoad : ASingletonObject<AssetLoad>
{
    private readonly Queue<Request> requestQueueInScene = new Queue<Request>();

    public Queue<Request> GetRequestQueueInScene()
    {
        return requestQueueInScene;
    }

    /// <summary> 排到这个请求时用上它的材质，出队后回调 </summary>
    public IEnumerator StartRequestScene(Request request, Action<Material> action)
    {
        // Waits frame by frame until this request is at the head. A request that was never queued
        // waits until the queue is empty.
        while (requestQueueInScene.Count > 0 && requestQueueInScene.Peek() != request)
        {
            yield return null;
        }
        // Only a material named exactly "Skybox" replaces the sky. Any other material goes on the
        // floor, and only if the floor exists.
        if (request.material.name == "Skybox")
        {
            RenderSettings.skybox = request.material;
        }
        else
        {
            GameObject floor = GameObject.Find("MainScene/Plane");
            if (floor)
            {
                floor.GetComponent<MeshRenderer>().material = request.material;
            }
        }
        // The guard keeps an empty queue from throwing.
        if (requestQueueInScene.Count > 0)
        {
            requestQueueInScene.Dequeue();
        }
        action(request.material);
    }
}
