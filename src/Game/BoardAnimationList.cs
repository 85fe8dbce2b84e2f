/*
 * Animations in flight; Animating drops the finished ones and tells whether any remain.
 */
using System.Collections.Generic;

namespace Belsavel.Game
{
    public class BoardAnimationList
    {
        List<IBoardAnimation> _animations = new List<IBoardAnimation>();

        public void Add(IBoardAnimation animation)
        {
            _animations.Add(animation);
        }

        public void Clear()
        {
            _animations.Clear();
        }

        public bool Animating()
        {
            _animations.RemoveAll(animation => animation.IsFinished());
            return _animations.Count > 0;
        }
    }
}
