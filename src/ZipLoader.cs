using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class ZipLoader : MonoBehaviour {
    private static ZipLoader instance = null;

    public static ZipLoader Instance {
        get {
            // Hosts the component on a new GameObject the first time it is needed.
            if (instance == null)
                instance = new GameObject("ZipLoader").AddComponent<ZipLoader>();
            return instance;
        }
    }

    private IEnumerator Load(string downloadUrl, System.Action<UnityWebRequest> callBack, string savepath)  {
        // 2 MiB buffer (1 << 21 = 2,097,152 bytes) handed to the handler.
        byte[] bytes = new byte[1 << 21];
        CustomDownloadHandler zipDownloadHandler = new CustomDownloadHandler(savepath,bytes);
        UnityWebRequest www = new UnityWebRequest(downloadUrl);
        www.chunkedTransfer = true;
        www.disposeDownloadHandlerOnDispose = true;
        www.downloadHandler = zipDownloadHandler;
        // Requests only the bytes from startPos onward, so a partly saved file resumes instead of
        // restarting.
        www.SetRequestHeader("Range", "bytes=" + zipDownloadHandler.startPos  + "-");
        progress = www.downloadProgress;
        AsyncOperation send = www.Send();
        while (!send.isDone) {
            progress = www.downloadProgress;
            yield return null;
        }
        progress = www.downloadProgress;
        // Runs whether or not the request succeeded, so the caller must check the result. The
        // request, and with it the download handler and its file, is disposed after the callback.
        if (callBack != null)
            callBack(www);
        www.Dispose();

    }

    private static float progress;
}
