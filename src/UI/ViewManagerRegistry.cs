/*
 * Finds the view managers of the running scene; the main one is made on first use.
 */
using UnityEngine;

namespace Belsavel.UI
{
    public static class ViewManagerRegistry
    {
        static ViewManager _mainViewManager;

        public static ViewManager MainViewManager
        {
            get
            {
                if (_mainViewManager == null)
                {
                    _mainViewManager = new GameObject("MainViewManager").AddComponent<ViewManager>();
                }
                return _mainViewManager;
            }
        }
    }
}
