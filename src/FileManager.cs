/*
 * Writes byte arrays to files on a background thread. SetCopyFile queues a task and, if no
 * countdown or copy run is active, starts a countdown; Update ticks it down and, when it passes
 * zero, starts a thread that drains the queue until it is empty or a write fails. The queue is
 * synchronized because the main thread enqueues while the worker dequeues, and the two flags are
 * shared between them.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

public class FileManager : MonoBehaviour
{
    Queue taskQueue = Queue.Synchronized(new Queue());

    float countTime;
    /// <summary>
    /// Seconds between the first queued task and the copy run, so tasks queued meanwhile join the
    /// same run.
    /// </summary>
    float TIME = 5;
    private bool isRunning;
    bool isCountTime;

    public void SetCopyFile(byte[] data, string dir)
    {
        SetCopyFile(new CopyFileTask(data,dir));
    }

    public void SetCopyFile(CopyFileTask task)
    {
        taskQueue.Enqueue(task);
        if (!isCountTime && !isRunning)
        {
            isCountTime = true;
            countTime = TIME;
        }
    }

    private void Update()
    {
        if (isCountTime)
        {
            countTime -= Time.deltaTime;
            if (countTime < 0)
            {
                countTime = TIME;
                isCountTime = false;
                isRunning = true;
                new Thread(DoCopy).Start();
            }
        }
    }

    private void DoCopy()
    {
        while (isRunning)
        {
            if (taskQueue.Count < 1)
            {
                isRunning = false;
                // A task queued after the check above found isRunning still set and started no
                // countdown, so one is started here.
                if (taskQueue.Count > 0)
                    isCountTime = true;
                break;
            }
            CopyFileTask task = (CopyFileTask)taskQueue.Dequeue();
            if (task != null)
            {
                string savepath = task.fileDir;
                FileStream fs = null;
                try
                {
                    if (File.Exists(savepath))
                        File.Delete(savepath);
                    fs = File.OpenWrite(savepath);
                    fs.Write(task.fileData, 0, task.fileData.Length);
                    fs.Flush();
                    fs.Close();

                }
                catch (System.Exception e)
                {
                    // Ends the run after this task, and any tasks still queued wait until the next
                    // SetCopyFile starts a countdown; if the file was opened, it is closed and
                    // deleted.
                    isRunning = false;
                    if (fs != null)
                    {
                        fs.Close();
                        if (File.Exists(savepath))
                            File.Delete(savepath);
                    }

                    Debuger.LogError("CopyFile error=" + e.StackTrace);
                }
            }
            Thread.Sleep(50);
        }
    }

}
