/*
 * Orders the showing of views. An Immediate push runs its show action at once; Queued and
 * Background pushes wait in their queue, and the first entry of the main queue (else of the
 * background queue) is shown when no queued view is showing. The controller removes its entry
 * when its view is dismissed, which lets the next one show.
 */
using System;
using System.Collections.Generic;

namespace Belsavel.UI
{
    public class ViewPresentationManager
    {
        private static ViewPresentationManager _instance;

        public static ViewPresentationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ViewPresentationManager();
                }
                return _instance;
            }
        }

        private List<Action> _queue = new List<Action>();
        private List<Action> _backgroundQueue = new List<Action>();
        private Action _showing;

        public void Push(Action showView, ViewPresentation presentation)
        {
            if (presentation == ViewPresentation.Immediate)
            {
                showView();
                return;
            }

            (presentation == ViewPresentation.Background ? _backgroundQueue : _queue).Add(showView);
            ShowNext();
        }

        public void Remove(Action showView)
        {
            _queue.Remove(showView);
            _backgroundQueue.Remove(showView);
            if (_showing == showView)
            {
                _showing = null;
                ShowNext();
            }
        }

        private void ShowNext()
        {
            if (_showing != null)
            {
                return;
            }

            List<Action> queue = _queue.Count > 0 ? _queue : _backgroundQueue;
            if (queue.Count > 0)
            {
                _showing = queue[0];
                _showing();
            }
        }

        private void ClearBackgroundQueue()
        {
            if (_backgroundQueue.Contains(_showing))
            {
                _showing = null;
            }
            _backgroundQueue.Clear();
        }
    }
}
