// Stand-in for Loom, the third-party main-thread dispatcher: work queued from any thread runs, in
// order, in the Update of the Loom component in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Loom : MonoBehaviour
{
    private static readonly Queue<Action> queued = new Queue<Action>();

    public static void QueueOnMainThread(Action action)
    {
        lock (queued)
        {
            queued.Enqueue(action);
        }
    }

    private void Update()
    {
        while (true)
        {
            Action next;
            lock (queued)
            {
                if (queued.Count == 0)
                {
                    return;
                }
                next = queued.Dequeue();
            }
            next();
        }
    }
}
