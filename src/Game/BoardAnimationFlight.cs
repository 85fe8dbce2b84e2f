/*
 * Moves its object from a start to an end position over a fixed time after a delay, then calls
 * Arrived and removes the object. The flying animations build on it.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class BoardAnimationFlight : MonoBehaviour, IBoardAnimation
    {
        public const float FlightTime = 0.5f;
        public Vector3 startPosition;
        public Vector3 endPosition;
        public float delay;
        float _elapsed;
        bool _finished;

        public bool IsFinished()
        {
            return _finished;
        }

        protected void StartFlight(Vector3 start, Vector3 end, float delay)
        {
            startPosition = start;
            endPosition = end;
            this.delay = delay;
            transform.position = start;
        }

        void Update()
        {
            if (_finished)
            {
                return;
            }
            _elapsed += Time.deltaTime;
            float t = Mathf.Clamp01((_elapsed - delay) / FlightTime);
            transform.position = Vector3.Lerp(startPosition, endPosition, t);
            if (t >= 1)
            {
                _finished = true;
                Arrived();
                GameObject.Destroy(gameObject);
            }
        }

        protected virtual void Arrived()
        {
        }
    }
}
