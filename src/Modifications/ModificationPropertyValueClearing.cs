/*
 * Collects callbacks through Register; Clear runs them in registration order and then empties the
 * list, so each registered callback runs once per Clear.
 */
using System;
using System.Collections.Generic;

namespace RALVALOR.Core.Modifications
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public static class ModificationPropertyValueClearing
    {
        private static readonly List<Action> ClearActions = new List<Action>();

        public static void Register(Action clearAction)
        {
            ClearActions.Add(clearAction);
        }

        public static void Clear()
        {
            // Count is reread on each pass, so a callback registered during Clear also runs before
            // the list is emptied.
            for (int i = 0; i < ClearActions.Count; i++)
            {
                ClearActions[i]();
            }
            ClearActions.Clear();
        }
    }
}
