/*
 * Defines plain record classes for config tables and reads each table from a file under
 * Resource.S_DIR + "/d/" with a FileReader. Every file starts with a record count, followed by
 * that many records whose fields are read one by one in declaration order, so the read order here
 * must match how the file was written. The array wrapper classes let a jagged array be stored as
 * an array of objects, one class per nesting level.
 */
using System;

#region PetConfigTable
public class intArray2D
{
    public int[] Array; 
}

public class floatArray2D
{
    public float[] Array; 
}

public class intArray3D
{
    public intArray2D[] Array2D; 
}

public class floatArray3D
{
    public floatArray2D[] Array2D; 
}

public class stringArray2D
{
    public string[] Array; 
}
public class stringArray3D
{
    public stringArray2D[] Array2D;
}

public class PetConfigTable
{
    public int ID;
    public string Name;
    public int Price;
}

public class BgConfigTable
{
    public int BgID;
    public int score;
    public int ad;
}

public class BrainConfigTable
{
    public int BraID;
    public int score;
    public int ad;
}

public class ProtectorConfigTable
{
    public int ProID;
    public int score;
    public int ad;
}
#endregion

public class DataTableUtils
{

    private static DataTableUtils _instance;
    public static DataTableUtils Instance
    {
        get
        {
            // Created on first access and kept for the life of the program.
            if(_instance == null)
            {
                _instance = new DataTableUtils();
            }
            return _instance;
        }
    }

    public PetConfigTable[] GetPetConfigTable()
    {
        string path = Resource.S_DIR + "/d/PetConfig";
        FileReader reader = new FileReader(path);
        // The leading int is the record count and sizes the array; a count of 0 gives an empty
        // array and reads nothing more.
        int section = reader.GetInt();
        PetConfigTable[] ptis = new PetConfigTable[section];
        for(int i=0;i<section;i++)
        {
            ptis[i] = new PetConfigTable();
            // ID, Name and Price are read in this order; reading them in another order would
            // misassign every later value.
            ptis[i].ID = reader.GetInt();
            ptis[i].Name = reader.GetString();
            ptis[i].Price = reader.GetInt();
        }
        reader.Close();
        return ptis;
    }

    /// <summary>
    /// Same layout as the pet table but with three ints per record; the Brain and Protector readers
    /// below differ from this one only in file name and first field name.
    /// </summary>
    public BgConfigTable[] GetBgConfigTable()
    {
        string path = Resource.S_DIR + "/d/BgConfig";
        FileReader reader = new FileReader(path);
        int section = reader.GetInt();
        BgConfigTable[] ptis = new BgConfigTable[section];
        for (int i = 0; i < section; i++)
        {
            ptis[i] = new BgConfigTable();
            ptis[i].BgID = reader.GetInt();
            ptis[i].score = reader.GetInt();
            ptis[i].ad = reader.GetInt();
        }
        reader.Close();
        return ptis;
    }

    public BrainConfigTable[] GetBrainConfigTable()
    {
        string path = Resource.S_DIR + "/d/BrainConfig";
        FileReader reader = new FileReader(path);
        int section = reader.GetInt();
        BrainConfigTable[] ptis = new BrainConfigTable[section];
        for (int i = 0; i < section; i++)
        {
            ptis[i] = new BrainConfigTable();
            ptis[i].BraID = reader.GetInt();
            ptis[i].score = reader.GetInt();
            ptis[i].ad = reader.GetInt();
        }
        reader.Close();
        return ptis;
    }

    public ProtectorConfigTable[] GetProtectorConfigTable()
    {
        string path = Resource.S_DIR + "/d/ProtectorConfig";
        FileReader reader = new FileReader(path);
        int section = reader.GetInt();
        ProtectorConfigTable[] ptis = new ProtectorConfigTable[section];
        for (int i = 0; i < section; i++)
        {
            ptis[i] = new ProtectorConfigTable();
            ptis[i].ProID = reader.GetInt();
            ptis[i].score = reader.GetInt();
            ptis[i].ad = reader.GetInt();
        }
        reader.Close();
        return ptis;
    }
}
