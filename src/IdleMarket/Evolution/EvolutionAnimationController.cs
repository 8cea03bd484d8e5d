using System;
using DG.Tweening;
using UnityEngine;
using Zaltanix.IdleMarket.Market;

namespace Zaltanix.IdleMarket.Evolution
{
    /// <summary>
    /// Lives in the "Market - Evolution Animation" scene and plays the market's change of evolution.
    /// </summary>
    public class EvolutionAnimationController : MonoBehaviour
    {
        [SerializeField]
        private float _duration = 3;

        /// <summary>
        /// onChangeVisuals runs halfway, onFinished at the end.
        /// </summary>
        public void StartAnimation(MarketSystem market, int evolution, Action onChangeVisuals, Action onFinished)
        {
            Debug.Log("Evolution animation to evolution " + evolution);
            DOTween.Sequence()
                .AppendInterval(_duration / 2)
                .AppendCallback(() => onChangeVisuals?.Invoke())
                .AppendInterval(_duration / 2)
                .AppendCallback(() => onFinished?.Invoke());
        }
    }
}
