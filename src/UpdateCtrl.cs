/*
 * Drives the in-game update dialogs on Android. The latest version from
 * Client.Client.GetLatestVersion is compared with Application.version to choose which panel to
 * show. A coroutine downloads the package from the server, saves it under persistentDataPath/data
 * and launches the system installer through a FileProvider intent. The two toggles mirror
 * SLControl.needSayUpdate and store it with WriteCnBack. ProcessingImage is shown while
 * downloading and hidden again on any failure.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;


public class UpdateCtrl : MonoBehaviour
{
    public GameObject AutoUpdate;
    public GameObject NoUpDatePanel;
    public GameObject HasUpdatePanel;
    public GameObject UP;

    public Toggle NotipUp;
    public Toggle NeedTip;
    public WWW www;
    public GameObject ProcessingImage;



    public void Awake()
    {

    }

    void Start()
    {
        NotipUp.isOn = !SLControl.needSayUpdate;
        NeedTip.isOn = SLControl.needSayUpdate;
    } 

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Polls the request once per frame until it is done. A request error, a failed file write or a
    /// failed installer launch each hide ProcessingImage and end the coroutine. On success the
    /// image stays shown.
    /// </summary>
    IEnumerator downLoadFromServer()
    {
        string url = Client.Client.Server + "game.apk";
        string savePath = Path.Combine(Application.persistentDataPath, "data");
        savePath = Path.Combine(savePath, "AntiOvr.apk");
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("User-Agent", "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/55.0.2883.87 Safari/537.36");
        www = new WWW(url, null, headers);

        while (!www.isDone)
        {
            yield return null;
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            ProcessingImage.SetActive(false);
            yield break;
        }

        // The folder is created before the first download because File.WriteAllBytes does not
        // create missing directories.
        if (!Directory.Exists(Path.GetDirectoryName(savePath)))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(savePath));
        }
        try
        {
            File.WriteAllBytes(savePath, www.bytes);

        }
        catch (System.Exception)
        {
            ProcessingImage.SetActive(false);
            yield break;
        }
        if (!installAppAbove24(savePath))
        {
            ProcessingImage.SetActive(false);
        }
    }

    /// <summary>
    /// Builds an ACTION_VIEW intent for the APK through FileProvider, using the package name plus
    /// ".fileprovider" as the authority. The authority must match a provider the app declares, or
    /// getUriForFile throws and the method returns false.
    /// </summary>
    bool installAppAbove24(string apkPath)
    {
        bool result = true;
        try
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            string packageName = context.Call<string>("getPackageName");
            string authority = packageName + ".fileprovider";

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            string actionView = intentClass.GetStatic<string>("ACTION_VIEW");
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", actionView);

            int FLAG_ACTIVITY_NEW_TASK = intentClass.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
            // FLAG_GRANT_READ_URI_PERMISSION lets the installer read the content URI that this app
            // exposes.
            int FLAG_GRANT_READ_URI_PERMISSION = intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");

            AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", apkPath);

            AndroidJavaClass FileProvider = new AndroidJavaClass("android.support.v4.content.FileProvider");
            AndroidJavaObject uriForFile = FileProvider.CallStatic<AndroidJavaObject>("getUriForFile", context, authority, fileObject);

            intent.Call<AndroidJavaObject>("setDataAndType", uriForFile, "application/vnd.android.package-archive");
            intent.Call<AndroidJavaObject>("addFlags", FLAG_ACTIVITY_NEW_TASK);
            intent.Call<AndroidJavaObject>("addFlags", FLAG_GRANT_READ_URI_PERMISSION);

            // Any Java exception from these calls reaches C# as an exception, and the catch below
            // turns it into a false result.
            currentActivity.Call("startActivity", intent);
        }
        catch (System.Exception)
        {
            result = false;
        }
        return result;
    }

    public void OnClickCancelAU()
    {
        AutoUpdate.SetActive(false);
    }

    public void OnClickOpenHasUP()
    {
        HasUpdatePanel.SetActive(true);
        NoUpDatePanel.SetActive(false);
    }

    public void OnClickNoUP()
    {
        HasUpdatePanel.SetActive(false);
        NoUpDatePanel.SetActive(true);
    }

    public void OnClickCloseUP()
    {
        UP.SetActive(false);
    }

    /// <summary>
    /// Any difference between the reported version string and the running one counts as an update,
    /// for example "1.2" against "1.3". A null from GetLatestVersion shows the no-update panel.
    /// </summary>
    public void OnClickOpenUP()
    {
        string version = Client.Client.GetLatestVersion();
        if (version != null && version != Application.version)
        {
            OnClickOpenHasUP();
        }
        else
        {
            OnClickNoUP();
        }
        UP.SetActive(true);
    }

    /// <summary>
    /// Both toggles are reset from the stored flag, so they always show opposite states whichever
    /// one the user changed.
    /// </summary>
    void setNeedtips(bool isneed)
    {
        if (isneed)
        {
            SLControl.needSayUpdate = true;
        }
        else
        {
            SLControl.needSayUpdate = false;
        }

        SLControl.WriteCnBack();

        NotipUp.isOn = !SLControl.needSayUpdate;
        NeedTip.isOn = SLControl.needSayUpdate;
    }

    /// <summary>
    /// NotipUp checked means no update tips are wanted, and unchecked means they are wanted.
    /// </summary>
    public void setNeedtipsTg1()
    {
        if (NotipUp.isOn)
        {
            setNeedtips(false);
        }
        else
        {
            setNeedtips(true);
        }
    }

    public void setNeedtipsTg2()
    {
        if (NeedTip.isOn)
        {
            setNeedtips(true);
        }
        else
        {
            setNeedtips(false);
        }
    }


    /// <summary>
    /// The image is reset and shown before the coroutine starts, because the coroutine's failure
    /// paths hide it.
    /// </summary>
    public void StartUpdate()
    {
        ProcessingImage.GetComponent<circleProcess>().ReSetStart();
        ProcessingImage.SetActive(true);
        StartCoroutine(downLoadFromServer());
    }

    /// <summary>
    /// Opens the AutoUpdate prompt only when the versions differ and the user still wants update
    /// tips. Otherwise nothing changes.
    /// </summary>
    public void Init()
    {
        string version = Client.Client.GetLatestVersion();
        if (version != null && version != Application.version && SLControl.needSayUpdate)
        {
            AutoUpdate.SetActive(true);
        }
    }
}
