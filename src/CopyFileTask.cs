/// <summary>
/// Bytes that FileManager writes to fileDir on its worker thread.
/// </summary>
public class CopyFileTask
{
    public byte[] fileData;
    public string fileDir;

    public CopyFileTask(byte[] data, string dir)
    {
        fileData = data;
        fileDir = dir;
    }
}
