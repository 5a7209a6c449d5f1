/*
 * On Start, loads every GameObject under LevelPath and PlayerPath from Resources and parses three
 * tab-separated config text assets into AllItemInfo. LoadTexture starts an asynchronous Resources
 * load and attaches the caller's callback to its completion. LoadCallback logs the time elapsed
 * since m_StartTime.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LoadResources : MonoBehaviour {

    public string Path;
    private ResourceRequest ao;
    private float m_StartTime;

    public GameObject[] AllLevels;
    public string LevelPath;

    public TextAsset BrainTxt;
    public TextAsset BgTxt;
    public TextAsset ProtectorTxt;
    public List<GeneralConfig> AllItemInfo = new List<GeneralConfig>();


    // player Chatacter ID 
    public GameObject[] AllPlayers ;

    // Path
    public string PlayerPath = "Player/";

	// Use this for initialization
	void Start () {
        AllLevels = Resources.LoadAll<GameObject>(LevelPath);
        AllPlayers = Resources.LoadAll<GameObject>(PlayerPath);
        AnalyzeConfig(BrainTxt);
        AnalyzeConfig(ProtectorTxt);
        AnalyzeConfig(BgTxt);
    }

    void AnalyzeConfig(TextAsset ta)
    {
        // Trailing line ends are trimmed, so a final newline leaves no empty row. Splitting on '\n'
        // leaves '\r' on CRLF rows, which Convert takes as trailing white space.
        string[] info = ta.text.TrimEnd().Split('\n');
        // Rows 0 and 1 are skipped. Each later row needs at least three tab-separated columns (ID,
        // score, ad times), or indexing str throws.
        for (int i = 2; i < info.Length; i++)
        {
            string[] str = info[i].Split('\t');
            // Convert.ToInt16 limits IDs to -32768..32767 and throws an OverflowException outside
            // that range.
            int id = Convert.ToInt16(str[0]);

            GeneralConfig info2 = new GeneralConfig();
            info2.ID = id;
            info2.Score = Convert.ToInt32(str[1]);
            info2.AdTimes = Convert.ToInt32(str[2]);

            // GeneralConfig does not override Equals, so Contains compares references and never
            // finds a newly created object. Rows with the same ID, whether in one file or across
            // the three files, are all added.
            if (!AllItemInfo.Contains(info2))
            {
                AllItemInfo.Add(info2);
            }
        }
    }

    private void LoadCallback(UnityEngine.AsyncOperation obj)
    {

        float endTime = Time.time;
        Debug.LogError("load end " + endTime + " usetime " + (endTime - m_StartTime));
    }

    public void LoadTexture(string path ,Action<AsyncOperation> action)
    {
        ao = Resources.LoadAsync<TextAsset>(path);
        // The start time is recorded only when the load has not finished yet.
        if (!ao.isDone)
        {
           
            m_StartTime = Time.time;
            Debug.LogError("loading img : " + m_StartTime);
        }
        ao.completed += action;
    }
}
