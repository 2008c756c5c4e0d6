/*
 * Moves work from any thread onto Unity's main thread: callers append to a static list under its
 * lock, and each Update takes the whole batch into a per-instance buffer and then runs it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace QuateRo
{
    /// <summary>
    /// 把其他线程的回调放到主线程执行
    /// </summary>
    public class UFThreadLoom : MonoBehaviour
    {
        private static List<Action> _actions = new List<Action>();
        private List<Action> _currentActions = new List<Action>();

        /// <summary>
        /// 可在任意线程调用，action在主线程的下一次Update中执行
        /// </summary>
        public static void QueueOnMainThread(Action action)
        {
            lock (_actions)
            {
                _actions.Add(action);
            }
        }

        void Update()
        {
            lock (_actions)
            {
                _currentActions.Clear();
                _currentActions.AddRange(_actions);
                _actions.Clear();
            }
            // Actions run outside the lock, so one can queue another without deadlocking; the
            // newly queued one runs on the next frame.
            foreach (Action action in _currentActions)
            {
                action();
            }
        }
    }
}
