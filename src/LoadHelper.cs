/*
 * Downloads a batch of PVZ_netNode_ctrl requests with at most MaxLoadCountSameTime running at
 * once. Requests move from the waiting queue, to the loading queue capped at that limit, to
 * loadingRequestList, which holds downloads in flight. The constructor only fills the queues;
 * nothing downloads until StartLoadingRequestGroup is called. When a LoadBytes coroutine ends, the
 * finish or error handler frees the slot, raises the caller's callback and starts the next
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;

/// <summary>
/// 网络下载的操作类
/// </summary>
public class LoadHelper
{
    /// <summary>
    /// 加载完成后的操作
    /// </summary>
    public Action<PVZ_netNode_ctrl> OnLoadRequestFinish;
    /// <summary>
    /// 加载错误的操作
    /// </summary>
    public Action<PVZ_netNode_ctrl> OnLoadRequestError;
    /// <summary>
    /// 加载组完成的操作
    /// </summary>
    public Action OnLoadRequestGroupFinish;
    /// <summary>
    /// 单个请求队列
    /// </summary>
    Queue<PVZ_netNode_ctrl> loadingRequest;
    /// <summary>
    /// 等待加载队列
    /// </summary>
    Queue<PVZ_netNode_ctrl> waitLoadingRequest;
    /// <summary>
    /// 临时的队列
    /// </summary>
    List<PVZ_netNode_ctrl> loadingRequestList = new List<PVZ_netNode_ctrl>();
    /// <summary>
    /// 是否请求组
    /// </summary>
    bool isRequestGroup = false;
    /// <summary>
    /// 同时能够下载的最大个数
    /// </summary>
    public int MaxLoadCountSameTime = 1;
    /// <summary>
    /// 请求组的个数
    /// </summary>
    int requestGroupCount = 1;
    /// <summary>
    /// 新建加载辅助类
    /// </summary>
    /// <param name="requestList">请求列表</param>
    /// <param name="onLoadOneRequestFinish">加载完成事件</param>
    /// <param name="onLoadOneRequestError">加载失败事件</param>
    /// <param name="onLoadRequestGroupFinish">加载组完成事件</param>
    public LoadHelper(List<PVZ_netNode_ctrl> requestList, Action<PVZ_netNode_ctrl> onLoadOneRequestFinish,
        Action<PVZ_netNode_ctrl> onLoadOneRequestError,
        Action onLoadRequestGroupFinish)
    {
        // Queuing comes first and the callbacks are assigned afterwards, which works because no
        // download starts until StartLoadingRequestGroup.
        AddWaitLoadingRequest(requestList);
        OnLoadRequestGroupFinish = onLoadRequestGroupFinish;
        OnLoadRequestFinish = onLoadOneRequestFinish;
        OnLoadRequestError = onLoadOneRequestError;
    }
    /// <summary>
    /// 当前的请求完成时当前组的进度
    /// </summary>
    public float RequestFinishPercent()
    {
        lock (loadingRequestList)
        {
            float requestProgressSum = 0f;
            for (int i = 0; i < loadingRequestList.Count; i++)
            {
                requestProgressSum += loadingRequestList[i].netNode.progress;
            }
            // The completed count is requestGroupCount minus everything still waiting, queued or
            // in flight, and the in-flight average adds its partial share. Example: 4 requests,
            // with 1 waiting, 1 queued and 1 in flight at progress 0.5, gives (0.5 + 1) / 4 =
            // 0.375.
            return ((loadingRequestList.Count == 0 ? 0f : requestProgressSum / loadingRequestList.Count) + (requestGroupCount - waitLoadingRequest.Count - loadingRequest.Count - loadingRequestList.Count) * 1f) / requestGroupCount;
        }
    }
    /// <summary>
    /// 添加等待加载的请求列表
    /// </summary>
    /// <param name="requests">the requests.</param>
    public void AddWaitLoadingRequest(List<PVZ_netNode_ctrl> requests)
    {
        // Only a list of two or more counts as a group and sets requestGroupCount. A single
        // request keeps the count at 1.
        if (requests.Count > 1)
        {
            isRequestGroup = true;
            requestGroupCount = requests.Count;
        }
        foreach (var request in requests)
        {
            AddWaitLoadingRequest(request);
        }
        if (isRequestGroup)
        {
            // Moves up to the concurrency cap into the loading queue. With 5 requests and
            // MaxLoadCountSameTime 2, the loading queue holds 2 and the waiting queue holds 3.
            for (int i = 0; i < MaxLoadCountSameTime; i++)
            {
                AddLoadRequest(waitLoadingRequest.Dequeue());
            }
        }
        else
        {
            AddLoadRequest(waitLoadingRequest.Dequeue());
        }
    }

    /// <summary>
    /// Adds the wait loading request.
    /// </summary>
    /// <param name="request">the request.</param>
    void AddWaitLoadingRequest(PVZ_netNode_ctrl request)
    {
        if (waitLoadingRequest == null)
        {
            waitLoadingRequest = new Queue<PVZ_netNode_ctrl>();
        }
        lock (waitLoadingRequest)
        {
            waitLoadingRequest.Enqueue(request);
        }
    }

    /// <summary>
    /// Adds the load request.
    /// </summary>
    /// <param name="request">the request.</param>
    void AddLoadRequest(PVZ_netNode_ctrl request)
    {
        if (loadingRequest == null)
        {
            loadingRequest = new Queue<PVZ_netNode_ctrl>();
        }
        lock (loadingRequest)
        {
            // A request offered when the queue is already at the cap is not enqueued. Callers here
            // add only up to the cap or right after a dequeue.
            if (loadingRequest.Count < MaxLoadCountSameTime)
            {
                loadingRequest.Enqueue(request);
            }
        }
    }

    /// <summary>
    /// Gets the wait loading request.
    /// </summary>
    PVZ_netNode_ctrl GetWaitLoadingRequest()
    {
        lock (waitLoadingRequest)
        {
            if (waitLoadingRequest != null && waitLoadingRequest.Count > 0)
            {
                return waitLoadingRequest.Dequeue();
            }
        }
        return null;
    }

    /// <summary>
    /// Gets the load request.
    /// </summary>
    PVZ_netNode_ctrl GetLoadRequest()
    {
        lock (loadingRequest)
        {
            if (loadingRequest != null && loadingRequest.Count > 0)
            {
                PVZ_netNode_ctrl result = loadingRequest.Dequeue();
                // Taking one request frees a slot, so the next waiting request is promoted at
                // once. The loading queue stays full until the waiting queue runs out.
                PVZ_netNode_ctrl request = GetWaitLoadingRequest();
                if (request != null)
                {
                    AddLoadRequest(request);
                }
                return result;
            }
        }
        return null;
    }
    /// <summary>
    /// Called when [one load request finish handle].
    /// </summary>
    /// <param name="request">the request.</param>
    void OnOneLoadRequestFinishHanle(PVZ_netNode_ctrl request)
    {
        lock (waitLoadingRequest)
        {
            // The request is still in loadingRequestList at this point, so a count of 1 with both
            // queues empty means it is the last one of the batch.
            if (waitLoadingRequest.Count == 0 && loadingRequest.Count == 0 && loadingRequestList.Count == 1)
            {
                if (!isRequestGroup)
                {
                    PVZ_networkManager.netGroup.SetState(net_state.AllOver);
                }
                else
                {
                    PVZ_networkManager.netGroup.SetState(net_state.AllOver);
                    if (OnLoadRequestGroupFinish != null)
                    {
                        OnLoadRequestGroupFinish();
                    }
                }
            }
        }
        lock (loadingRequestList)
        {
            loadingRequestList.Remove(request);
        }
        if (OnLoadRequestFinish != null)
        {
            OnLoadRequestFinish(request);
        }
        // Starting the next request after the callback keeps the number in flight steady. When
        // both queues are empty, GetLoadRequest returns null and nothing starts.
        StartLoadingOneRequest();
    }
    /// <summary>
    /// Called when [one load request error handle].
    /// </summary>
    /// <param name="request">the request.</param>
    void OnOneLoadRequestErrorHanle(PVZ_netNode_ctrl request)
    {
        // This path only frees the slot and continues with the next request; it does not check
        // whether the batch has ended.
        lock (loadingRequestList)
        {
            loadingRequestList.Remove(request);
        }
        if (OnLoadRequestError != null)
        {
            OnLoadRequestError(request);
        }
        StartLoadingOneRequest();
    }
    /// <summary>
    /// Starts the loading request group.
    /// </summary>
    public void StartLoadingRequestGroup()
    {
        // Each call takes one request from the loading queue and promotes one from the waiting
        // queue, so this starts up to MaxLoadCountSameTime downloads.
        for (int i = 0; i < MaxLoadCountSameTime; i++)
        {
            StartLoadingOneRequest();
        }
    }

    /// <summary>
    /// Starts the loading one request.
    /// </summary>
    void StartLoadingOneRequest()
    {
        PVZ_netNode_ctrl request = GetLoadRequest();
        if (request != null)
        {
            request.SetState(net_state.loading);
            if (loadingRequestList == null)
            {
                loadingRequestList = new List<PVZ_netNode_ctrl>();
            }
            lock (loadingRequestList)
            {
                loadingRequestList.Add(request);
            }
            // LoadHelper is a plain class, so the coroutine runs on game_manager.gameManager, with
            // the instance handlers passed as its completion callbacks.
            game_manager.gameManager.StartCoroutine(LoadBytes(request, OnOneLoadRequestFinishHanle, OnOneLoadRequestErrorHanle));
        }
    }
    /// <summary>
    /// Clears all load request.
    /// </summary>
    public void ClearAllLoadRequest()
    {
        // Callbacks are cleared first, so downloads already in flight still call the handlers but
        // no longer reach the caller. loadingRequestList is not cleared, and running coroutines
        // keep going.
        OnLoadRequestError = null;
        OnLoadRequestFinish = null;
        OnLoadRequestGroupFinish = null;
        if (waitLoadingRequest != null)
        {
            lock (waitLoadingRequest)
            {
                waitLoadingRequest.Clear();
            }
        }
        if (loadingRequest != null)
        {
            lock (loadingRequest)
            {
                loadingRequest.Clear();
            }
        }
    }

    /// <summary>
    /// 读取 bundle
    /// </summary>
    public static IEnumerator LoadBytes(PVZ_netNode_ctrl netRequest, Action<PVZ_netNode_ctrl> scuessHandle, Action<PVZ_netNode_ctrl> errorHandle)
    {

        try
        {
            // The WWW is created in its own try block because C# allows no yield return inside a
            // try that has a catch clause, so the yield sits between the two blocks.
            netRequest.netNode = new WWW(netRequest.URL);
        }
        catch (Exception e)
        {
            pvz_monobase.PrintDebug(e.Message);
            netRequest.SetState(net_state.hasError);
            if (errorHandle != null)
            {
                errorHandle(netRequest);
            }
            yield break;
        }
        yield return netRequest.netNode;

        try
        {
            if (netRequest.netNode.isDone)
            {
                // An empty or null error string means success, and any text routes the request to
                // the error handler. If isDone is false, neither handler runs.
                if (string.IsNullOrEmpty(netRequest.netNode.error))
                {
                    netRequest.SetState(net_state.loadingOver);
                    if (scuessHandle != null)
                    {
                        scuessHandle(netRequest);
                    }
                }
                else
                {
                    netRequest.SetState(net_state.hasError);
                    if (errorHandle != null)
                    {
                        errorHandle(netRequest);
                    }
                }
            }
        }
        catch (UnityException e)
        {
            // A UnityException thrown here is reported as an error for this request. That includes
            // one thrown inside the success handler, which then also reaches the error handler.
            netRequest.SetState(net_state.hasError);
            if (errorHandle != null)
            {
                errorHandle(netRequest);
            }
            pvz_monobase.PrintDebug(e.Message);
        }
    }



}
