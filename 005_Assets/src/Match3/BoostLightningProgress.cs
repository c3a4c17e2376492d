/*
 * Shows a boost's charge as the fill amount of an image and plays a particle effect on request;
 * the two calls are independent, so the caller decides when the effect fires.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Match3
{
    public class BoostLightningProgress : MonoBehaviour, IBoostLightningProgress
    {
        [SerializeField] private Image _filledImage;
        [SerializeField] private ParticleSystem _particleSystem;

        public void SetProgress(float normilizedProgress)
        {
            _filledImage.fillAmount = normilizedProgress;
        }

        public void PlayEffectProgress()
        {
            _particleSystem.Play();
        }
    }
}
