/*
 * Base for every NGUI window, covering opening, closing, screen scaling and message links between
 * windows. Awake hides the window and scales its resting position. Start, and each later OnEnable,
 * call begin, which shows it, registers it with NGUI_manager and the network manager, and plays
 * the opening animation. windowState moves to Onstart while opening, normal once open, and OnOver
 * while closing. After the close animation the window returns to NeverStart and is deactivated, or
 * destroyed if DestroyWhenClose is set. Windows exchange messages through windowMessageEvent, and
 * the announcer and listenerList lists record each link so it can be undone on close.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;



public class NGUI_windowBase : pvz_monobase
{
    protected NGUI_windowBase fatherWindow = null;
    /// <summary>
    /// Every open and close tween runs for half of this, 0.35 seconds.
    /// </summary>
    private static float AnimScaleTime = 0.7f;
    public window_scale_type scaleType = new window_scale_type();
    private bool loaded = false;
    /// <summary>
    /// Resting local position. Awake scales it by the screen scale, and the slide animations start
    /// and end 500 units above it.
    /// </summary>
    public Vector2 beginPosition = new Vector2(0f,0f);
    public int Depth = 0;
    public GUI_anim_class windowAnim = new GUI_anim_class();
    public GUI_state windowState = new GUI_state();
    /// <summary>
    /// SetLastWindow ignores null, so a stored window is only ever replaced by another window.
    /// </summary>
    public NGUI_windowBase lastWindow = null;

    public bool darkBackGround = false;
    public UITexture darkBackGroundSprite = null;
    public bool neverBeActive = false;
    public bool DestroyWhenClose = false;
    /// <summary>
    /// Off-screen point for the slide animations, set in Awake to beginPosition plus 500 on y.
    /// </summary>
    private Vector2 OldScreenPosition = new Vector2(0, 0);
    private List<UIWidget> widgets;
    private UIPanel windowPanel;
    public window_depth_type DepthType = window_depth_type.Normal;
    #region ScaleWindow
    [HideInInspector]
    public bool NewWindow = true;
    [HideInInspector]
    public Vector2 ScreenScaleNow = new Vector2(1.0f, 1.0f);
    /// <summary>
    /// Children scaled uniformly by the vertical screen scale.
    /// </summary>
    public GameObject[] fillHeightGroup;
    /// <summary>
    /// Children scaled uniformly by the horizontal screen scale.
    /// </summary>
    public GameObject[] fillWidthGroup;
    /// <summary>
    /// Children stretched by the horizontal scale on x and the vertical scale on y.
    /// </summary>
    public GameObject[] allFillGroup;
    #endregion

    #region event Message
    //消息传递
    public event window_message windowMessageEvent;
    [HideInInspector]
    public List<NGUI_windowBase> announcer;
    [HideInInspector]
    public List<NGUI_windowBase> listenerList;
    /// <summary>
    /// Guards against subscribing the game manager twice; DoEnable resets it together with the
    /// event.
    /// </summary>
    public bool addListenToGameManager = false;
    public void callEvent(object sender, message EventMessage)
    {
        if (windowMessageEvent != null)
        {
            // Every subscriber's DoEvent receives the message, whether it is a linked window or
            // the game manager.
            windowMessageEvent(sender, EventMessage);
        }
    }
    #endregion
    public virtual void OnTapUpdate()
    {
    
    }
    #region windowLogic
    /// <summary>
    /// Example with screenScaleX 1.2 and screenScaleY 0.9 for a child at (100, 50) with scale 1:
    /// every group moves it to (120, 45). allFillGroup gives scale (1.2, 0.9, 1), fillHeightGroup
    /// (0.9, 0.9, 0.9) and fillWidthGroup (1.2, 1.2, 1.2). At a scale of exactly 1 on both axes
    /// nothing changes.
    /// </summary>
    public void SetChildScale()
    {
        if (!NewWindow)
        {
            return;
        }
        if (allFillGroup.Length>0)
        {
            foreach (GameObject child in allFillGroup)
            {
                // Empty slots in the inspector arrays are skipped.
                if (child==null)
                {
                    continue;
                }
                if (game_manager.screenScaleX != 1.0f || game_manager.screenScaleY != 1.0f)
                {
                    child.transform.localPosition = new Vector3(child.transform.localPosition.x * game_manager.screenScaleX, child.transform.localPosition.y * game_manager.screenScaleY, child.transform.localPosition.z);
                    child.transform.localScale = new Vector3(child.transform.localScale.x * game_manager.screenScaleX, child.transform.localScale.y * game_manager.screenScaleY, 1f);
                }
            }
        }
        if (fillHeightGroup.Length>0)
        {
            foreach (GameObject child in fillHeightGroup)
            {
                if (child == null)
                {
                    continue;
                }
                if (game_manager.screenScaleX != 1.0f || game_manager.screenScaleY != 1.0f)
                {
                    child.transform.localPosition = new Vector3(child.transform.localPosition.x * game_manager.screenScaleX, child.transform.localPosition.y * game_manager.screenScaleY, child.transform.localPosition.z);
                     child.transform.localScale = new Vector3(child.transform.localScale.x * (game_manager.screenScaleY), child.transform.localScale.y * (game_manager.screenScaleY), child.transform.localScale.z * (game_manager.screenScaleY));
                }
            }
        }
        if (fillWidthGroup.Length>0)
        {
            foreach (GameObject child in fillWidthGroup)
            {
                if (child == null)
                {
                    continue;
                }
                if (game_manager.screenScaleX != 1.0f || game_manager.screenScaleY != 1.0f)
                {
                    child.transform.localPosition = new Vector3(child.transform.localPosition.x * game_manager.screenScaleX, child.transform.localPosition.y * game_manager.screenScaleY, child.transform.localPosition.z);
                    child.transform.localScale = new Vector3(child.transform.localScale.x * game_manager.screenScaleX, child.transform.localScale.y * game_manager.screenScaleX, child.transform.localScale.z * game_manager.screenScaleX);
                }
            }
        }
        
        
    }
    #endregion

    #region network
    /// <summary>
    /// Returns true without parsing when the player has newPlayer_win set. Otherwise it returns the
    /// response flag from ExReturnDataAndShowError. Any exception is printed and treated as a
    /// failed response.
    /// </summary>
    public bool checkReturnData(PVZ_netNode_ctrl netNode)
    {
        try
        {
            if (game_manager.Player != null && game_manager.Player.newPlayer_win != null)
            {
                return true;
            }
            returnData exData = PVZ_XML_manager.ExReturnDataAndShowError(netNode);
            if (!exData.response)
            {
                return false;
            }
            return true;
        }
        catch (System.Exception err)
        {
            pvz_monobase.print(err.Message);
            return false;
        }
    }

    //添加网络监听
    private void addNetListen()
    {
        // After this registration the network manager can deliver replies through _NetMessage;
        // OnDisable removes the registration.
        PVZ_networkManager.addNetBroadcastTarget(this);
    }
    #endregion

    #region event

    //通知事件
    public void Notify(object sender)
    { }

    #endregion


    public NGUI_windowBase GetFatherWindow()
    {
        return fatherWindow;
    }
    public void SetFatherWindow(NGUI_windowBase window)
    {
        fatherWindow = window;
    }

    public NGUI_windowBase GetLastWindow()
    {
        return lastWindow;
    }
    /// <summary>
    /// Null is ignored, so the last window is only ever replaced by another window.
    /// </summary>
    public void SetLastWindow(NGUI_windowBase whichWindow)
    {
        if (whichWindow == null)
        {
            return;
        }
        lastWindow = whichWindow;
    }

    protected virtual void Awake()
    {
        // changeAlpha does nothing when this is missing, so the AlphaInOut animation then has no
        // visible effect.
        windowPanel = this.gameObject.GetComponent<UIPanel>();
        if (windowPanel == null)
        {
            Debug.LogWarning("this window doesn't has UIPanel ");
        }
        //隐藏窗口
        NGUI_manager.setWindowVisible(false,this.gameObject);
        // Awake runs before Start, so loaded is still false here. The scale is applied only when
        // the recorded ScreenScaleNow differs from the current one. Example: beginPosition (0,
        // 100) at screen scale (1, 1.5) becomes (0, 150).
        if (!loaded)
        {
            if (ScreenScaleNow.x != game_manager.screenScaleX || ScreenScaleNow.y != game_manager.screenScaleY)
            {
                beginPosition = new Vector2(beginPosition.x*game_manager.screenScaleX,beginPosition.y*game_manager.screenScaleY);
                ScreenScaleNow = new Vector2(game_manager.screenScaleX, game_manager.screenScaleY);
            }
        }
        // Computed from the already scaled position; in the example above this gives (0, 650).
        OldScreenPosition = new Vector2(beginPosition.x, beginPosition.y+500);
    }

    //窗口初始化
    public void showWindow()
    {
        this.gameObject.SetActive(true);
    }

    public void changePosition(Vector2 position)
    {
        // Depth is used as the z coordinate, so repositioning keeps the window's depth.
        transform.localPosition = new Vector3(position.x, position.y, Depth);
    }

    public void changeDepth(int depth)
    {
        // Keeps the z coordinate and the Depth field equal, as changePosition and ScaleWindow
        // expect.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, depth);
        Depth = depth;
        NGUITools.CalculateNextDepth(gameObject);
    }
    protected virtual void init()
    {

    }

    protected virtual void DoUpdate()
    {
        
    }

    public virtual void buttonEventBase(string gameObjName)
    {

    }

    public virtual void DoEvent(object sender, message EventMessage)
    {
        
    }
    public void _NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        Event_NetMessage(netNode, state);
    }

    public virtual void Event_NetMessage(PVZ_netNode_ctrl netNode,net_state state)
    {
        
    }

    /// <summary>
    /// Order matters here. The window must be visible and positioned before StartAnim, because the
    /// slide animations read the current z. NewWindow is cleared only after StartAnim has run
    /// SetChildScale.
    /// </summary>
    protected virtual void begin()
    {
        NGUI_manager.setWindowVisible(true,this.gameObject);
        changePosition(beginPosition);
        NGUI_manager.initWindowDepth(this);
        NGUI_manager.AddNewWindow(this);
        StartAnim();
        addNetListen();
        NewWindow = false;
    }

    /// <summary>
    /// A window without a father sends its messages to the game manager, subscribing only once. A
    /// window with a father registers that father as a listener.
    /// </summary>
    public void AddEventListenToFather()
    {
        if (fatherWindow == null)
        {
            if (!addListenToGameManager)
            {
                addListenToGameManager = true;
                windowMessageEvent += game_manager.gameManager.DoEvent;
            }
        }
        else
        {
            AddEventBody(fatherWindow);
        }
    }

    /// <summary>
    /// Records the pair on both sides so removeEventBroadcast can undo the link. Repeated calls add
    /// no duplicate list entries or subscriptions.
    /// </summary>
    public void AddEventBody(NGUI_windowBase listener)
    {
        if (listener == null)
        {
            return;
        }
        if (!listener.announcer.Contains(this))
        {
            listener.announcer.Add(this);
        }
        if (!this.listenerList.Contains(listener))
        {
            windowMessageEvent += listener.DoEvent;
            this.listenerList.Add(listener);
        }
    }

    /// <summary>
    /// Clearing the event drops every subscriber at once, including the game manager. Each link is
    /// then removed from both sides, so no other window keeps a reference to this one. The lists
    /// are cleared only after iteration, because removing from a list during its own foreach would
    /// throw.
    /// </summary>
    public void removeEventBroadcast()
    {
        windowMessageEvent = null;
        if (listenerList.Count>0)
        {
            foreach (NGUI_windowBase listener in listenerList)
            {
                if (listener != null && listener.announcer.Contains(this))
                {
                    listener.announcer.Remove(this);
                }
            }
            listenerList.Clear();
        }
        if (announcer.Count>0)
        {
            foreach (NGUI_windowBase announce in announcer)
            {
                if (announce != null)
                {
                    // Also unsubscribes this window's handler from each announcer, so it stops
                    // receiving their messages after closing.
                    announce.windowMessageEvent -= DoEvent;
                    announce.listenerList.Remove(this);
                }
            }
            announcer.Clear();
        }
        
    }

    //窗口打开完毕
    private void windowStartAnimComplete()
    {
        changeAlpha(1.0f);
        changeState(GUI_state.normal);
        OnStartAnimComplete();
    }


    public virtual void OnStartAnimComplete()
    {
        
    }

    public virtual void OnOverAnimComplete()
    {
        
    }

    /// <summary>
    /// move the UI 
    /// </summary>
    /// <param name="position">Position.</param>
    private void MoveWindow(Vector2 position)
    {
        changePosition(position);
    }

    /// <summary>
    /// The z coordinate is reset to Depth after scaling so the window keeps its layer during the
    /// scale tween.
    /// </summary>
    private void ScaleWindow(float scaleP)
    {
        changeScale(new Vector3(scaleP, scaleP, scaleP));
        transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y, Depth);
    }

    private void AlphaWindow(float alpha)
    {
        changeAlpha(alpha);
    }

    

    public void changeScale(Vector3 scaleP)
    {
        gameObject.transform.localScale = new Vector3(scaleP.x, scaleP.y, scaleP.z);
    }

    public void changeAlpha(float alpha)
    {
        if (windowPanel == null)
        {
            return;
        }
        windowPanel.alpha = alpha; 
    }

    /// <summary>
    /// Runs once the close animation ends. It calls the subclass hook, drops all message links and
    /// the loading listener, and marks the window NeverStart so hideWindow ignores it. Then it
    /// destroys the object or only deactivates it; deactivation triggers OnDisable, which
    /// unregisters the window.
    /// </summary>
    private void windowOverAnimComplete()
    {
        OnOverAnimComplete();
        //解除自身消息绑定
        removeEventBroadcast();
        //去除加载界面帅屏消息
        PVZ_networkManager.RemoveLoadingListenEvent();
        changeState(GUI_state.NeverStart);
        if (DestroyWhenClose)
        {
            if (this.gameObject!=null)
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        
    }
    //窗口开启动画  monobase
    public void StartAnim()
    {
        if (windowState == GUI_state.Onstart)
        {
            return;
        }
        SetChildScale();
        //开启动画
        changeState(GUI_state.Onstart);
        changeScale(new Vector3(1.0f,1.0f,1.0f));
        // Destroying leftover iTween components stops a close tween that is still running, so its
        // windowOverAnimComplete can't fire after the window has reopened.
        if (this.gameObject.GetComponents<iTween>()!=null)
        {
            foreach (var tween in this.gameObject.GetComponents<iTween>())
            {
                GameObject.DestroyImmediate(tween);
            }
        }
        if (darkBackGround)
        {
            //change Dark blackground state
            UITweener darkTween = darkBackGroundSprite.GetComponent<UITweener>();
            if (darkTween!=null)
            {
                // Plays the dark background tween forward; EndAnim plays it in reverse.
                darkTween.Play(true);
            }
        }
        
        // Without an animation the window counts as fully open at once.
        if (windowAnim==GUI_anim_class.None)
        {
            windowStartAnimComplete();
            return;
        }
        //窗口向下移动一定距离到正常位置
        else if (windowAnim==GUI_anim_class.OutBounce)
        {
            // The window jumps to the off-screen point first, so the drop starts there and not
            // from wherever it was left.
            this.transform.localPosition = new Vector3(OldScreenPosition.x,OldScreenPosition.y,this.transform.localPosition.z);
            iTween.ValueTo(gameObject, iTween.Hash("from",OldScreenPosition,"to", beginPosition,
                                                   "onupdate", "MoveWindow", "easetype",
                                                   "easeoutbounce", "oncomplete", "windowStartAnimComplete", "time",
                                                   0.5f*AnimScaleTime
                                                   ));
        }
        else if (windowAnim==GUI_anim_class.LineDownBack)
        {
            this.transform.localPosition = new Vector3(OldScreenPosition.x,OldScreenPosition.y,this.transform.localPosition.z);
            iTween.ValueTo(gameObject, iTween.Hash("from",OldScreenPosition,"to", beginPosition,
                                                   "onstart", "windowOnStart",
                                                   "onupdate", "MoveWindow", "easetype",
                                                   "easeoutback", "oncomplete", "windowStartAnimComplete", "time",
                                                   0.5f*AnimScaleTime
                                                   ));
        }
        else if (windowAnim==GUI_anim_class.ScaleOutBack)
        {
            // Starts at half size and grows to full size with an overshoot.
            this.changeScale(new Vector3(0.5f,0.5f,0.5f));
            iTween.ValueTo(gameObject, iTween.Hash("from",0.5f,"to", 1.0f,
                                                   "onstart", "windowOnStart",
                                                   "onupdate", "ScaleWindow", "easetype",
                                                   "easeoutback", "oncomplete", "windowStartAnimComplete", "time",
                                                   0.5f*AnimScaleTime
                                                   ));
        }
        else if (windowAnim==GUI_anim_class.AlphaInOut)
        {
            // Fades the panel alpha from 0 to 1 at constant speed.
            iTween.ValueTo(gameObject, iTween.Hash("from",0.0f,"to", 1.0f,
                                                   "onstart", "windowOnStart",
                                                   "onupdate", "AlphaWindow", "easetype",
                                                   iTween.EaseType.linear, "oncomplete", "windowStartAnimComplete", "time",
                                                   0.5f*AnimScaleTime
                                                   ));
        }
    }

    //窗口收回动画  monobase
    public void hideWindow()
    {
        // Ignored while already closing or already closed, so the close animation and
        // OnBeginclosewindow run only once per opening.
        if (windowState == GUI_state.OnOver || windowState == GUI_state.NeverStart)
        {
            return;
        }
        EndAnim();
        OnBeginclosewindow();
    }

    //窗口收回动画  monobase
    public void hideWindow(float time)
    {
        // Only one delayed close is queued per enable; DoEnable clears the flag.
        if (waitForOver)
        {
            return;
        }
        else
        {
            waitForOver = true;
        }
        StartCoroutine(delayDelete(time));
    }

    IEnumerator delayDelete(float time)
    {
        yield return new WaitForSeconds(time);
        hideWindow();
    }

    public virtual void OnBeginclosewindow()
    {
        
    }

    /// <summary>
    /// Reverses the dark background tween, then sets OnOver so further hideWindow calls are
    /// ignored. Then it plays the opening animation backwards, with windowOverAnimComplete as the
    /// end callback.
    /// </summary>
    private void EndAnim()
    {
        if (darkBackGround && darkBackGroundSprite != null)
	    {
		    //change Dark blackground state
		    UITweener darkTween = darkBackGroundSprite.GetComponent<UITweener>();
            if (darkTween!=null)
            {
                darkTween.Play(false);
            }
	    }

        changeState(GUI_state.OnOver);

        switch (windowAnim)
        {
            case GUI_anim_class.None:
                windowOverAnimComplete();
                break;
            case GUI_anim_class.OutBounce:
                iTween.ValueTo(gameObject, iTween.Hash("from",beginPosition,"to", OldScreenPosition,
                                                       "onupdate", "MoveWindow", "easetype",
                                                       "easeinback", "oncomplete", "windowOverAnimComplete", "time",
                                                       0.5f*AnimScaleTime
                                                       ));
                break;
            case GUI_anim_class.LineDownBack:
                iTween.ValueTo(gameObject, iTween.Hash("from",beginPosition,"to", OldScreenPosition, 
                                                       "onstart", "windowOnStart", 
                                                       "onupdate", "MoveWindow", "easetype",
                                                       "easeinback", "oncomplete", "windowOverAnimComplete", "time",
                                                       0.5f*AnimScaleTime
                                                       ));
                break;
            case GUI_anim_class.ScaleOutBack:
                // Shrinks to zero rather than to the 0.5 the opening starts from.
                iTween.ValueTo(gameObject, iTween.Hash("from",1.0f,"to", 0.0f,  
                                                       "onstart", "windowOnStart", 
                                                       "onupdate", "ScaleWindow", "easetype",
                                                       "easeinback", "oncomplete", "windowOverAnimComplete", "time",
                                                       0.5f*AnimScaleTime
                                                       ));
                break;
            case GUI_anim_class.AlphaInOut:
                iTween.ValueTo(gameObject, iTween.Hash("from",1.0f,"to", 0.0f,  
                                                       "onstart", "windowOnStart", 
                                                       "onupdate", "AlphaWindow", "easetype",
                                                       iTween.EaseType.easeInOutQuad, "oncomplete", "windowOverAnimComplete", "time",
                                                       0.5f*AnimScaleTime
                                                       ));
                break;



        }
    }

    private bool waitForOver = false;
    public virtual void DoDisable()
    {
        
    }

    /// <summary>
    /// Runs on every activation. Fresh lists and a cleared event mean links from a previous opening
    /// don't carry over. begin is skipped until Start has run once, so the first opening happens in
    /// Start after Awake and not twice.
    /// </summary>
    public virtual void DoEnable()
    {
        init();
        announcer = new List<NGUI_windowBase>();
        listenerList = new List<NGUI_windowBase>();

        waitForOver = false;

        windowMessageEvent = null;
        addListenToGameManager = false;
        
        if (this.loaded==true)
        {
            begin();
        }
    }

    protected virtual void OnEnable()
    {
        DoEnable();
    }

    /// <summary>
    /// Unregisters from the network manager and NGUI_manager, whether the window closed normally or
    /// was deactivated some other way.
    /// </summary>
    protected virtual void OnDisable()
    {
        DoDisable();
        PVZ_networkManager.removeNetBroadcastTarget(this);
        NGUI_manager.RemoveWindow(this);
    }

    protected virtual void Start()    
    {
        loaded = true;
        begin();
    }

    public virtual void DoClickEvent()
    {
        
    }
    

    public virtual void DoDragEvent()
    {
        
    }

    public virtual void On_PVZItemOptionMessageBoxChange(Int32 num, string id)
    {

    }

    /// <summary>
    /// NGUI's click message is forwarded to the overridable DoClickEvent.
    /// </summary>
    private void OnClick()
    {
        DoClickEvent();
    }

    public void changeState(GUI_state state)
    {
        windowState = state;
    }

    public GUI_state getState()
    {
        return windowState;
    }

    protected virtual void Update()
    {
        DoUpdate();
    }
}
