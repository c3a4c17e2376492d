/*
 * Extends the don't-give-up popup with a chest frame and a score frame that can be shown
 * independently. The caller fills in the chest sprite, the chest name and two scores. The
 * separator between the frames appears only when both frames are visible.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class DontGiveUpWindowGallery : DontGiveUpWindow
    {
        #region Fields

        [SerializeField] private Text _prevScore;
        [SerializeField] private Text _targetScore;
        [SerializeField] private Text _chestName;
        [SerializeField] private Image _chest;
        [SerializeField] private GameObject _separatorObject;
        [SerializeField] private GameObject _chestObject;
        [SerializeField] private GameObject _scoreObject;

        #endregion

        public void SetFramesState(bool chestFrameState, bool scoreFrameState)
        {
            _chestObject.gameObject.SetActive(chestFrameState);
            _scoreObject.gameObject.SetActive(scoreFrameState);

            // For example, (true, false) shows only the chest frame and hides the separator.
            _separatorObject.gameObject.SetActive(chestFrameState && scoreFrameState);
        }

        public void SetChestSprite(Sprite chestSprite)
        {
            _chest.sprite = chestSprite;
        }

        public void SetScore(int prevScore, int targetScore)
        {
            // Both values get a leading plus sign, so 150 and 300 display as "+150" and "+300".
            _prevScore.text = "+" + prevScore;
            _targetScore.text = "+" + targetScore;
        }

        public void SetChestName(string chestName)
        {
            _chestName.text = chestName;
        }

        private void OnDestroy()
        {
            // Drops the sprite reference when the window object is destroyed.
            _chest.sprite = null;
        }
    }
}
