/*
 * On start, fills a 12-by-9 integer grid with int.MaxValue, logs each cell's indices as an error
 * and then logs a separator line. The two helper methods only log their argument.
 */
using UnityEngine;

public class ConfictsFile : MonoBehaviour
{

    private int[,] _two = new int[12, 9];
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < _two.GetLength(0); i++)
        {
            for (int j = 0; j < _two.GetLength(1); j++)
            {
                _two[i, j] = int.MaxValue;
                // Runs once per cell, so Start writes 108 log entries before the separator.
                Debug.LogError("times i : " + i + " times j : " + j);
            }
        }

        Debug.LogError(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
    }

    // Update is called once per frame
    void Update()
    {
    }

    void NewFunc(int count)
    {
        Debug.LogError(" --->  " + count);
    }

    private void confictsFunc(string info)
    {
        Debug.LogError("params is " + info);
    }
}
