// Stand-in for BitStrap's SafeAction: callbacks called one by one, where one that fails is logged
// and does not stop the others.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BitStrap
{
    public class SafeAction
    {
        private readonly List<Action> actions = new List<Action>();

        public void Register(Action action) { actions.Add(action); }

        public void Call()
        {
            foreach (Action action in actions.ToArray())
            {
                try { action(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
