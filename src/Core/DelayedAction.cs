using System;
using System.Collections;
using UnityEngine;

namespace Belsavel.Core
{
    /// <summary>
    /// This is for wrapping "fire and forget" actions that need to be called
    /// in a delayed manner. This allows you to easily print out the name + 
    /// target info for logging.
    /// 
    /// Use Delay property to specify a seconds delay before the action runs.
    /// </summary>
    public class DelayedAction
    {
        System.Action _action;
        float _delay;
        bool _wasStarted;

        public System.Action Action
        {
            get
            {
                return _action;
            }
        }

        public bool WasStarted
        {
            get
            {
                return _wasStarted;
            }
        }

        public float Delay
        {
            get
            {
                return _delay;
            }
        }

        public DelayedAction(System.Action action, float delay = 0.0f)
        {
            _action = action;
            _delay = delay;
            _wasStarted = false;
        }

        public override string ToString()
        {
            // This is to make it easier to tell which actions are getting
            // processed later for debugging.
            return _action.Target + "." + _action.Method.Name;
        }

        /// <summary>
        /// Processes the action immediately.
        /// </summary>
        public void Process()
        {
            if (!_wasStarted)
            {
                _wasStarted = true;
                _action();
            }
        }

        /// <summary>
        /// Processes the action after a delay.
        /// </summary>
        public IEnumerator ProcessAfterDelay()
        {
            if(!_wasStarted)
            {
                _wasStarted = true;
                yield return new WaitForSeconds(_delay);
                _action();
            }
        }
    }
}
