/*
 * Reads and writes length-prefixed binary data files under Resource.S_DIR + "d/". Read mode loads
 * a whole file into a MemoryStream and serves typed values through a BinaryReader. CheckFile(lang)
 * also tries a language subfolder and then a bundled TextAsset, whose bytes are queued for copying
 * to disk through Control.fileManager. Write mode creates or empties the file, buffers Put calls
 * in memory and writes the buffer out when Close calls WriteData. Callers construct an instance,
 * call CheckFile, read or write in file order, then call Close.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System;


public class FileIO
{

    private FileStream fs;
    private BinaryWriter bw;
    private BinaryReader br;
    private MemoryStream ms;
    private string strFile;
    private string strName;
    private bool isRead;

    /// <summary>
    /// isread fixes the mode for the life of the instance; the read and write members check it.
    /// </summary>
    public FileIO(string name, bool isread)
    {
        this.isRead = isread;
        this.strName = name;
    }

    /// <summary>
    /// The lookup order is d/name, then d/lang/name on disk, then Resources AllRes/d/name and
    /// AllRes/d/lang/name. It returns true only in read mode, when one of these is found.
    /// </summary>
    public bool CheckFile(string lang)
    {
        byte[] list = null;

        strFile = Resource.S_DIR + "d/" + strName;

        bool isExists = File.Exists(strFile);

        if (isExists == false)
        {
            // For name "item.dat" and lang "en" this becomes S_DIR + "d/en/item.dat".
            strFile = Resource.S_DIR + "d/" + lang + "/" + strName;
            isExists = File.Exists(strFile);
        }


        if (isRead == true)
        {
            if (isExists == true)
            {
                fs = File.OpenRead(strFile);
                list = new byte[fs.Length];
                fs.Read(list, 0, (int)fs.Length);
                ms = new MemoryStream(list);
                br = new BinaryReader(ms);
                list = null;
            }
            else
            {
                string temp = Resource.S_DIR + "d/" + strName;
                // Resources.Load takes paths without extensions, so ".dat" is removed:
                // "AllRes/d/item.dat" becomes "AllRes/d/item".
                TextAsset t = Resources.Load(("AllRes/d/" + strName).Replace(".dat", string.Empty), typeof(TextAsset)) as TextAsset;

                if (t == null)
                {
                    // temp tracks the disk path that matches whichever bundled copy was found, so
                    // the copy is written to one of the two paths the disk lookup checks first.
                    temp = Resource.S_DIR + "d/" + lang + "/" + strName;
                    t = Resources.Load(("AllRes/d/" + lang + "/" + strName).Replace(".dat", string.Empty), typeof(TextAsset)) as TextAsset;
                    if (t == null)
                    {
                        return false;
                    }
                }
                list = t.bytes;

                Resources.UnloadAsset(t);

                // The reader uses the bytes in memory right away and does not wait for the queued
                // copy to finish.
                Control.fileManager.SetCopyFile(new CopyFileTask(list, temp));
                ms = new MemoryStream(list);
                br = new BinaryReader(ms);
                list = null;

            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// This overload has no language fallback. In read mode it loads the file if present and
    /// returns whether it exists. In write mode it creates or empties the file, sets up a memory
    /// buffer and returns true.
    /// </summary>
    public bool CheckFile()
    {
        strFile = Resource.S_DIR + "d/" + strName;

        bool isExists = File.Exists(strFile);

        if (isRead == true)
        {
            if (isExists == true)
            {
                ReadData();
            }
            return isExists;
        }
        if (isExists == false)
        {
            // The stream from File.Create is closed at once so WriteData can reopen the file
            // later.
            File.Create(strFile).Close();
        }
        else
        {
            FileStream fs = File.OpenWrite(strFile);
            fs.SetLength(0);
            fs.Close();
        }

        ms = new MemoryStream();
        bw = new BinaryWriter(ms);
        return true;
    }

    /// <summary>
    /// Reads the data..
    /// </summary>
    public void ReadData()
    {
        // Uses strFile set by CheckFile, so it must run after CheckFile.
        if (isRead == true)
        {
            fs = File.OpenRead(strFile);
            Debuger.Log("file len=" + fs.Length);
            byte[] list = new byte[fs.Length];
            fs.Read(list, 0, (int)fs.Length);
            ms = new MemoryStream(list);
            br = new BinaryReader(ms);
            list = null;
        }
    }

    public void WriteData()
    {
        if (isRead == false)
        {
            fs = File.OpenWrite(strFile);
            byte[] list = ms.ToArray();
            Debuger.Log("len=" + list.Length);
            fs.Write(ms.ToArray(), 0, list.Length);
        }
    }



    /// <summary>
    /// WriteData runs first so buffered bytes reach the file before the buffer is closed. In read
    /// mode it writes nothing.
    /// </summary>
    public void Close()
    {
        WriteData();
        if (ms != null)
        {
            ms.Close();
            ms = null;
        }
        if (fs != null)
        {
            fs.Flush();
            fs.Dispose();
            fs.Close();
            fs = null;
        }
        if (br != null)
        {
            br.Close();
            br = null;
        }
        if (bw != null)
        {
            bw.Close();
            bw = null;
        }
    }

    public void PutByte(byte data)
    {
        bw.Write(data);
    }
    /// <summary>
    /// Puts the boolean.
    /// </summary>
    /// <param name="data">Data.</param>
    public void PutBoolean(bool data)
    {
        bw.Write(data);
    }

    public void PutShort(short data)
    {
        bw.Write(data);
    }

    public void PutInt(int data)
    {
        bw.Write(data);
    }

    public void PutLong(long data)
    {
        bw.Write(data);
    }

    public void PutFloat(float data)
    {
        bw.Write(data);
    }

    public void PutString(string data)
    {
        // The layout is a 16-bit byte count followed by the UTF-8 bytes, which GetString reads
        // back; "héllo" gives a count of 6. The short cast wraps counts above 32767.
        byte[] content = Encoding.UTF8.GetBytes(data);
        if (content != null)
        {
            bw.Write((short)content.Length);
            bw.Write(content);
        }
    }

    public void PutArray(byte[] data)
    {
        bw.Write((short)data.Length);
        bw.Write(data);
    }


    /// <summary>
    /// Writes the raw bytes with no length prefix, so the reader must already know the length.
    /// </summary>
    public void PutLongArray(byte[] data)
    {
        bw.Write(data);
    }

    public byte GetByte()
    {
        return br.ReadByte();
    }
    /// <summary>
    /// Gets the boolean.
    /// </summary>
    /// <returns>The boolean.</returns>
    public bool GetBoolean()
    {
        return br.ReadBoolean();
    }

    public short GetShort()
    {
        return br.ReadInt16();
    }

    public int GetInt()
    {
        return br.ReadInt32();
    }

    public long GetLong()
    {
        return br.ReadInt64();
    }

    public float GetFloat()
    {
        return br.ReadSingle();
    }

    public double GetDouble()
    {
        return br.ReadDouble();
    }

    public string GetString()
    {
        byte[] data = GetArray();
        string content = Encoding.GetEncoding("utf-8").GetString(data);
        return content;
    }

    public byte[] GetArray()
    {
        // The count is read as signed, so a stored count above 32767 comes back negative and
        // ReadBytes throws.
        short val = br.ReadInt16();
        return br.ReadBytes(val);
    }
}
