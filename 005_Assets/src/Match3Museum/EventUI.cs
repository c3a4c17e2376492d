using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class EventUI : MonoBehaviour, IEventUI
    {
        [SerializeField] private EventSources _eventSources;
        [SerializeField] private Button _button;
        [SerializeField] private TextMeshProUGUI _timeLeftText;

        public EventSources EventSources => _eventSources;

        public Button Button => _button;

        public virtual void Show()
        {
            // Visibility is the whole GameObject's active state; a subclass may override Show, but
            // Hide stays fixed.
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetTimeLeft(string time)
        {
            _timeLeftText.text = time;
        }
    }
}
