/*
 * Provides read-only access to binary data. The constructor takes the bytes from
 * Resource.ReadAllResBinFile(name, "d", true), or reads name as a file path when that returns
 * null, and the getters read typed values from the in-memory buffer in order.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class FileReader {

	private FileStream fs;
	private BinaryReader br;
	private MemoryStream ms;

	public FileReader(string name)
	{
		byte[] list =Resource.ReadAllResBinFile(name,"d",true);
		if (list == null) {
			// Here name is used as a path exactly as given; if no file exists there,
			// File.ReadAllBytes throws.
			list = File.ReadAllBytes (name);
		}
		ms = new MemoryStream(list);
		br = new BinaryReader(ms);
    }


    public byte GetByte() {
        return br.ReadByte();
    }
	/// <summary>
	/// Gets the boolean.
	/// </summary>
	/// <returns>The boolean.</returns>
	public bool GetBoolean() {
        return br.ReadBoolean();
    }

    public short GetShort() {
        return br.ReadInt16();
    }
   
	public ushort GetUShort() {
		return br.ReadUInt16();
	}
   
	public int GetInt() {
        return br.ReadInt32();
    }

    public uint GetUInt() {
        return br.ReadUInt32();
    }
    
	public long GetLong() {
		return br.ReadInt64();
    }

	public float GetFloat() {
		return br.ReadSingle();
    }

	public double GetDouble() {
		return br.ReadDouble();
    }

	public string GetString() {
		byte[] data = GetArray ();
		string content = Encoding.GetEncoding ("utf-8").GetString (data);
		return content;
    }

	public byte[] GetArray() {
		// Unlike FileIO.GetArray, the count is unsigned, so arrays of up to 65535 bytes read back
		// correctly.
		int val = (int)br.ReadUInt16();
		return br.ReadBytes(val);
    }

	public void Close(){
		if(ms != null){
			ms.Close ();
			ms = null;
		}
		if (fs != null) {
			fs.Flush ();
			fs.Dispose ();
			fs.Close ();
			fs = null;
		}
		if (br != null) {
			br.Close ();
			br = null;
		}
	}


}
