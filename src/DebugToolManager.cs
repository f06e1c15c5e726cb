/*
 * Sends game network requests to local fake responses, grouped by feature. Awake builds nineteen
 * tools from inspector templates and URL substrings and registers them. DebugURL checks a request
 * URL against the tools of each enabled group. Each flag property switches its group and, when
 * turned on, writes the group's template files through Reset. Turning login debugging on also
 * turns on friends and task debugging, and OnApplicationQuit deletes the tools' files.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugToolManager : MonoBehaviour
{
    /// <summary>
    /// Holds every tool built in Init, so OnApplicationQuit can call Destroy on each one.
    /// </summary>
    List<DebugTool> debugTools;

    //----My Cave-----
    public string caveDataTemplate;
    /// <summary>
    /// Change these flags only through the matching properties, so that enabling a group also
    /// writes its template files.
    /// </summary>
    bool mIsDebugZombieCave=false;
    DebugTool caveDataTool;
    //----Store-------
    public string renmingbiTemplate;
    public string hotStoreDataTemplate;
    public string vipStoreDataTemplate;
    public string youxibiStoreDataTemplate;
    public string lijuanStoreTemplate;
    public string rongyuStoreTemplate;

    DebugTool renmingbiTool; 
    DebugTool hotStoreDataTool;
    DebugTool vipStoreDataTool;
    DebugTool youxibiStoreTool;
    DebugTool lijuanStoreTool;
    DebugTool rongyuStoreTool;
    //-------Login If-------
    bool mIsDebugStore=false;

    /// <summary>
    /// Serialized but hidden from the inspector, so the value is stored with the component. On load
    /// Unity assigns the field directly, so the setter's Reset does not run.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    bool mIsDebugLogin = false;
    public string emailAndPassTemplate = string.Empty;
    public string xmlTimeTemplate = string.Empty;
    public string userDataTemplate = string.Empty;
    public string warehouseDataTemplate = string.Empty;
    public string payListTemplate = string.Empty;
    public string vipDataTemplate =string.Empty;


    DebugTool emailPassTool;
    DebugTool xmlTimeTool;
    DebugTool userDataTool;
    DebugTool wareHouseTool;
    DebugTool payListTool ;
    DebugTool vipDataTool;
    DebugTool bannerTool;
    //------Task-------
    bool mIsDebugTask = false;
    public string taskTemplate = string.Empty;

    DebugTool taskTool;
    //-----Friends-----
    public string recommandFriendsTemplate;
    public string requestFriendsTemplate;

    DebugTool recommnadFriendDebugTool;
    DebugTool requestFriendsDebugTool;
    DebugTool sendreqTool;
    DebugTool addFriTool;

    [HideInInspector]
    [SerializeField]
    bool mIsDebugFriendsInfo = false;

    public static DebugToolManager debugToolManager=null;
	
    void OnGUI()
    {
    }

    void Awake()
    {
        this.Init();
    }
	public void Init()
    {
        // If several managers exist, the static field points to the last one that ran Init.
        debugToolManager = this;
        debugTools = new List<DebugTool>();

        // Each DebugTool constructor runs Init, which takes the next free <n>.txt number, so the
        // files are numbered in construction order.
        recommnadFriendDebugTool = new DebugTool(recommandFriendsTemplate, "/friend/getrec");
        this.RegisterDebugTool(recommnadFriendDebugTool);

        requestFriendsDebugTool = new DebugTool(requestFriendsTemplate, "/friend/getreq");
        this.RegisterDebugTool(requestFriendsDebugTool);

        // These two tools answer with the fixed text "***" rather than an inspector template.
        sendreqTool =new DebugTool("***", "/friend/sendreq");
        this.RegisterDebugTool(sendreqTool);

        addFriTool = new DebugTool("***", "/friend/addfri");
        this.RegisterDebugTool(addFriTool);
        emailPassTool = new DebugTool(emailAndPassTemplate, "interface/loginios");
        this.RegisterDebugTool(emailPassTool);

        xmlTimeTool = new DebugTool(xmlTimeTemplate, "/pvz/index.php/api/getxmltime");
        this.RegisterDebugTool(xmlTimeTool);

        userDataTool = new DebugTool(userDataTemplate, "/pvz/index.php/default/user?");
        this.RegisterDebugTool(userDataTool);

        wareHouseTool = new DebugTool(warehouseDataTemplate, "/pvz/index.php/Warehouse/index");
        this.RegisterDebugTool(wareHouseTool);

        payListTool = new DebugTool(payListTemplate, "/pvz/index.php/api/getiosshop");
        this.RegisterDebugTool(payListTool);

        vipDataTool = new DebugTool(vipDataTemplate, "/amf/api?m=vip");
        this.RegisterDebugTool(vipDataTool);

        // Uses a bundle file path instead of a numbered text file, and matches either of the two
        // bundle URLs.
        bannerTool = new AssetBundlesDebugTool("cel", "/upload_mobile/image_android.unity3d?", "/upload_mobile/image_ios.unity3d?");
        this.RegisterDebugTool(bannerTool);


        // Store tools need both substrings to match. A URL containing "/amf/api?m=shop" and
        // "type=7" matches only hotStoreDataTool, because the other store tools require other type
        // values.
        renmingbiTool = new DebugTool(renmingbiTemplate, "amf/api?m=shop", "type=3");
        this.RegisterDebugTool(renmingbiTool);

        hotStoreDataTool = new DebugTool(hotStoreDataTemplate, "/amf/api?m=shop", "type=7");
        this.RegisterDebugTool(hotStoreDataTool);

        vipStoreDataTool =new DebugTool(vipStoreDataTemplate,"amf/api?m=shop","type=6");
        this.RegisterDebugTool(vipStoreDataTool);

         youxibiStoreTool = new DebugTool(youxibiStoreDataTemplate, "/amf/api?m=shop", "type=1");
        this.RegisterDebugTool(youxibiStoreTool);

         lijuanStoreTool = new DebugTool(lijuanStoreTemplate, "amf/api?m=shop", "type=2");
        this.RegisterDebugTool(lijuanStoreTool);

         rongyuStoreTool = new DebugTool(rongyuStoreTemplate, "amf/api?m=shop", "type=5");
        this.RegisterDebugTool(rongyuStoreTool);

        taskTool = new DebugTool(taskTemplate, "/pvz/index.php/amf/api");
        this.RegisterDebugTool(taskTool);


        caveDataTool = new DebugTool(caveDataTemplate, "/cave/index/id/");
        this.RegisterDebugTool(caveDataTool);
    }

    public void RegisterDebugTool(DebugTool dt)
    {
        debugTools.Add(dt);
    }
    /// <summary>
    /// Deletes each tool's file when the app quits. The bundle tool's Destroy does nothing, so its
    /// file stays.
    /// </summary>
    void OnApplicationQuit()
    {
        foreach (DebugTool d in debugTools)
        {
            if (d != null)
            {
                d.Destroy();
            }
        }
    }

    /// <summary>
    /// Returns null when no enabled group matches. Each match assigns www again, so when a URL
    /// matches several tools the last one checked decides the result.
    /// </summary>
    public WWW DebugURL(string url, WWWForm form)
    {
        WWW www = null;
        if (isDebugFriendsInfo == true)
        {
            // Friends, login, task and cave tools need any one of their substrings; store tools
            // need all of theirs.
            if (recommnadFriendDebugTool.isContainUniCode(url) == true)
            {
                www = recommnadFriendDebugTool.CreateURL(form);
            }
            if (requestFriendsDebugTool.isContainUniCode(url) == true)
            {
                www = requestFriendsDebugTool.CreateURL(form);
            }

            if (sendreqTool.isContainUniCode(url)==true)
            {
                www = sendreqTool.CreateURL(form);
            }

            if (addFriTool.isContainUniCode(url) == true)
            {
                www = addFriTool.CreateURL(form);
            }
        }

        if (isDebugLogin == true)
        {
            if (emailPassTool.isContainUniCode(url) == true)
            {
                www = emailPassTool.CreateURL(form);
            }

            if (xmlTimeTool.isContainUniCode(url) == true)
            {
                www = xmlTimeTool.CreateURL(form);
            }

            if (userDataTool.isContainUniCode(url) == true)
            {
                www = userDataTool.CreateURL(form);
            }
            
            if (wareHouseTool.isContainUniCode(url) == true)
            {
                www = wareHouseTool.CreateURL(form);
            }

            if (payListTool.isContainUniCode(url) == true)
            {
                www = payListTool.CreateURL(form);
            }

            if (vipDataTool.isContainUniCode(url) == true)
            {
                www = vipDataTool.CreateURL(form);
            }


            if (bannerTool.isContainUniCode(url) == true)
            {
                www = bannerTool.CreateURL(form);
            }

        }

        if (isDebugStore == true)
        {
            if (renmingbiTool.isContainAllUnicode(url) == true)
            {
                www = renmingbiTool.CreateURL(form);
            }

            if (hotStoreDataTool.isContainAllUnicode(url) == true)
            {
                www = hotStoreDataTool.CreateURL(form);
            }

            if (vipStoreDataTool.isContainAllUnicode(url) == true)
            {
                www = vipStoreDataTool.CreateURL(form);
            }
            if (youxibiStoreTool.isContainAllUnicode(url) == true)
            {
                www = youxibiStoreTool.CreateURL(form);
            }

            if (lijuanStoreTool.isContainAllUnicode(url) == true)
            {
                www = lijuanStoreTool.CreateURL(form);
            }

            if (rongyuStoreTool.isContainAllUnicode(url) == true)
            {
                www = rongyuStoreTool.CreateURL(form);
            }
        }

        if (isDebugTask == true)
        {
            if (taskTool.isContainUniCode(url) == true)
            {
                www = taskTool.CreateURL(form);
            }
        }

        if (isDebugZombieCave)
        {
            if (caveDataTool.isContainUniCode(url) == true)
            {
                www = caveDataTool.CreateURL(form);
            }
        }
        return www;
    }


    
    /// <summary>
    /// Enabling writes the cave template file. The null check skips the write if the property is
    /// set before Init has built the tool.
    /// </summary>
    public bool isDebugZombieCave
    {
        set
        {
            mIsDebugZombieCave = value;
            if (value == true && caveDataTool != null )
            {
                caveDataTool.Reset();
            }
        }
        get
        {
            return mIsDebugZombieCave;
        }
    }
    public bool isDebugStore
    {
        set{
            mIsDebugStore = value;
            // Only renmingbiTool is null-checked; Init builds all six store tools together.
            if (value == true && renmingbiTool != null)
            {
                renmingbiTool.Reset();
                hotStoreDataTool.Reset();
                vipStoreDataTool.Reset();
                youxibiStoreTool.Reset();
                lijuanStoreTool.Reset();
                rongyuStoreTool.Reset();
            }
        }
        get
        {
            return mIsDebugStore;
        }
    }

    public bool isDebugLogin
    {
        set
        {
            mIsDebugLogin = value;
            // Turning login on also turns on friends and task through their setters, which resets
            // those five tools as well. Turning login off leaves those two flags unchanged.
            if (value == true)
            {
                isDebugFriendsInfo = value;
                isDebugTask = value;
                // This one null check covers all seven login tools, which Init creates together.
                if(emailPassTool !=null)
                {
                    emailPassTool.Reset();
                    xmlTimeTool.Reset();
                    userDataTool.Reset();
                    wareHouseTool.Reset();
                    payListTool.Reset();
                    vipDataTool.Reset();
                    bannerTool.Reset();
                }
            }

        }
        get
        {
            return mIsDebugLogin;
        }
    }

    public bool isDebugTask
    {
        set
        {
            mIsDebugTask = value;
            // Enabling rewrites the task template file, unless Init has not built the tool yet.
            if (value == true && taskTool!=null)
            {
                taskTool.Reset();
            } 
        }
        get
        {
            return mIsDebugTask;
        }
    }

    public bool isDebugFriendsInfo
    {
        set
        {
            mIsDebugFriendsInfo = value;
            // One null check guards the reset of all four friends tools.
            if (value == true &&recommnadFriendDebugTool !=null)
            {
                recommnadFriendDebugTool.Reset();
                requestFriendsDebugTool.Reset();
                sendreqTool.Reset();
                addFriTool.Reset();
            }
        }

        get
        {
            return mIsDebugFriendsInfo;
        }
    }
}
