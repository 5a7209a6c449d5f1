/*
 * On start, fills a 12-by-9 grid with int.MaxValue, logs each of the 108 cell visits as an error
 * and then logs a separator line.
 */
using UnityEngine;

public class TestForeach : MonoBehaviour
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
                Debug.LogError("times i : " + i + " times j : " + j);
            }
        }

        Debug.LogError(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
