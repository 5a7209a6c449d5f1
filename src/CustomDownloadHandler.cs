using UnityEngine.Networking;
using System.IO;

/// <summary>
/// Writes each received chunk straight to a file. If the file already exists, new data is appended
/// so a partial download continues. startPos holds the number of bytes on disk.
/// </summary>
public class CustomDownloadHandler : DownloadHandlerScript
{
    private string savePath;                // 文件保存的地方 由父类去创建文件
    private FileStream fs;                  // 把文件写入到本地磁盘中
    public long startPos;                   // 开始位置

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="savePath"></param>
    public CustomDownloadHandler(string savePath)
    {
        this.savePath = savePath;
        if (File.Exists(savePath))
        {
            // OpenWrite starts at position 0. The seek then moves to the end of the file. Example:
            // with 500 bytes on disk, writing starts at 500 and startPos is 500.
            fs = File.OpenWrite(savePath);                 // 打开文件，以只写的方式，不覆盖
            startPos = fs.Length;                                   // 开始长度，也就是文件的本身长度。打印当前的长度
            fs.Seek(startPos, SeekOrigin.Current);                  // 以当前的位置继续写入
        }
        else
        { 
            fs = new FileStream(savePath, FileMode.Create);         // 创建文件 没有文件需要创建文件才能转写
            startPos = 0;                        // 文件中的起始位置是从0开始赋值
        }
    }

    /// <summary>
    /// 有参构造 重载 
    /// </summary>
    /// <param name="savePath"></param>
    /// <param name="buffer"></param>
    public CustomDownloadHandler(string savePath,byte[] buffer) : base(buffer)
    {
        this.savePath = savePath;
        if (File.Exists(savePath))
        {
            fs = File.OpenWrite(savePath);                 // 打开文件，以只写的方式，不覆盖
            startPos = fs.Length;                                   // 开始长度，也就是文件的本身长度。打印当前的长度
            fs.Seek(startPos, SeekOrigin.Current);                  // 以当前的位置继续写入
        }
        else
        {
            fs = new FileStream(savePath, FileMode.Create);         // 创建文件 没有文件需要创建文件才能转写
            startPos = 0;                        // 文件中的起始位置是从0开始赋值
        }
    }
    #region 主要方法

    /// <summary>
    /// 执行返回数据的方法，此方法与Downloader结合使用
    /// </summary>
    /// <returns></returns>
    protected override byte[] GetData()
    {
        // Returns null because the data goes to disk, not to memory.
        return null;
    }

    protected override bool ReceiveData(byte[] data, int dataLength)
    {
        // 数据为空判断
        if (data == null || data.Length < 1)
        {
            Debuger.Log("LoggingDownloadHandler :: ReceiveData - received a null/empty buffer");
            // Returning false tells UnityWebRequest to abort the download.
            return false;
        }

        // 接收到数据 true
        Debuger.Log(string.Format("LoggingDownloadHandler :: ReceiveData - received {0} bytes", dataLength));

        // 把数据写入到文件中去 try catch 处理
        try
        {
            fs.Write(data, 0, dataLength);          // 写入数据
            // Each chunk is flushed so that the file on disk matches startPos if the download
            // stops.
            fs.Flush();

            startPos += dataLength;                 // 记录已写入的位置
        }
        catch
        {
            if (fs != null)
            {
                // After a failed write the file is closed, and returning false aborts the request.
                fs.Close();
                return false;
            }
        }
        return true;       // 拿到数据之后返回true；
    }

    protected override void CompleteContent()
    {
        Debuger.Log("LoggingDownloadHandler :: CompleteContent - DOWNLOAD COMPLETE!");

        // 完成下载之后写入本地
        if (fs != null)
        {
            fs.Flush();
            fs.Close();
        }
    }

    /// <summary>
    /// CompleteContent is not called when the download is aborted, by the network or by an empty
    /// chunk, so the file is also closed when the request is disposed.
    /// </summary>
    public override void Dispose()
    {
        if (fs != null)
            fs.Close();
        base.Dispose();
    }

    protected override void ReceiveContentLength(int contentLength)
    {
        Debuger.Log(string.Format("LoggingDownloadHandler :: ReceiveContentLength - length {0}", contentLength));
    }
    #endregion
}
