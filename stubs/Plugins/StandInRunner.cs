// Stands in for the ad SDKs' own dispatch to Unity's main thread: one hidden persistent object
// whose Update runs the stand-ins' queued events in later frames, counting unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class StandInRunner : MonoBehaviour {
    private class Job {
        public int frame;
        public float wait;
        public Action action;
    }

    private static StandInRunner current;
    private readonly List<Job> jobs = new List<Job>();
    // The end report of the ad on screen (true: completed view), or null.
    internal Action<bool> showingAd;

    internal static StandInRunner Current {
        get { return current == null ? null : current; }
    }

    internal static StandInRunner Get() {
        if(current == null) {
            GameObject go = new GameObject("StandInRunner");
            current = go.AddComponent<StandInRunner>();
            DontDestroyOnLoad(go);
        }
        return current;
    }

    // Runs action in a later frame, once that many seconds of unscaled frames have passed.
    internal static void Later(float seconds, Action action) {
        Get().jobs.Add(new Job { frame = EngineHost.FrameCount, wait = seconds, action = action });
    }

    internal static void Print(string line) {
        EngineHost.Out.WriteLine(line);
    }

    void Update() {
        float delta = Time.unscaledDeltaTime;
        foreach(Job job in jobs.ToArray()) {
            if(job.frame == EngineHost.FrameCount) continue;
            job.wait -= delta;
            if(job.wait <= 0f) {
                jobs.Remove(job);
                job.action();
            }
        }
    }
}
