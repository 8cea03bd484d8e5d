using System;
using DG.Tweening;
using UnityEngine;

namespace Zaltanix.IdleMarket.Behaviours
{
    /// <summary>
    /// Moves its transform along points at a steady speed, as a "Gameplay" tween that pauses with
    /// the game.
    /// </summary>
    public class SplineMovable : MonoBehaviour
    {
        [SerializeField]
        private float _speed = 10;

        private Tween _tween;

        public void Move(Vector3[] points, Action onDone)
        {
            Stop();
            transform.position = points[0];
            float length = 0;
            for (int i = 1; i < points.Length; i++)
            {
                length += (points[i] - points[i - 1]).magnitude;
            }
            float travelled = 0;
            _tween = DOTween.To(() => travelled, distance =>
                {
                    travelled = distance;
                    transform.position = PointAt(points, distance);
                }, length, length / _speed)
                .SetId("Gameplay")
                .OnComplete(() => onDone?.Invoke());
        }

        /// <summary>
        /// Stops where it is; onDone is not called.
        /// </summary>
        public void Stop()
        {
            _tween?.Kill();
        }

        private static Vector3 PointAt(Vector3[] points, float distance)
        {
            for (int i = 1; i < points.Length; i++)
            {
                float length = (points[i] - points[i - 1]).magnitude;
                if (distance <= length)
                {
                    return Vector3.Lerp(points[i - 1], points[i], length > 0 ? distance / length : 1);
                }
                distance -= length;
            }
            return points[points.Length - 1];
        }
    }
}
