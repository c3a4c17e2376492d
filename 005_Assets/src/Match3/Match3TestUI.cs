/*
 * Test panel that turns UI button clicks into static events, so other code can react without
 * holding a reference to this component. Each click handler checks whether its event has any
 * subscribers and raises it only then; with none, the click does nothing. The load-level handler
 * forwards the raw text of an input field, and the item-fly handler sends a button's Transform as
 * the sender instead of this panel. The panel also shows progress text for IProgressTextViewer
 * callers and can spawn copies of a prefab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Match3
{
    public class Match3TestUI : MonoBehaviour, IProgressTextViewer
    {
        /// <summary>
        /// Static, so the subscriptions are shared by every instance of this panel and stay
        /// registered until the subscribers remove them.
        /// </summary>
        public static EventHandler CreateLightning;
        public static EventHandler CreateSholve;
        public static EventHandler CreateBomb;
        public static EventHandler MatchDone;
        public static Action<string> LoadLevel;
        public static EventHandler TestSearch;
        public static EventHandler TestEffect1;
        public static EventHandler TestEffect2;
        public static EventHandler TestEffect3;
        public static EventHandler TestEffect4;
        public static EventHandler TestItemFly;
        
        [SerializeField]
        private Button _testEffectButton;
        [SerializeField]
        private InputField _testLevelIndex;
        [SerializeField]
        private Text _progressText;

        /// <summary>
        /// Called through IProgressTextViewer; each call replaces the label's text rather than
        /// adding to it.
        /// </summary>
        public void SetProgressText(string text)
        {
            _progressText.text = text;
        }

        [SerializeField] private GameObject prefab_1;

        /// <summary>
        /// Spawns a new copy of prefab_1 with no parent; the returned object is not stored, so this
        /// panel cannot later find or destroy it.
        /// </summary>
        public void OnButton1Click()
        {
            // https://docs.unity3d.com/ScriptReference/Object.Instantiate.html
            GameObject tmp = Instantiate(prefab_1) as GameObject;
        }

        public void OnButtonCreateLightningClick()
        {
            if(CreateLightning != null)
                CreateLightning(this, EventArgs.Empty);
        }

        public void OnButtonCreateSholveClick()
        {
            if(CreateSholve != null)
                CreateSholve(this, EventArgs.Empty);
        }

        public void OnButtonCreateBombClick()
        {
            if(CreateBomb != null)
                CreateBomb(this, EventArgs.Empty);
        }
        

        public void OnButtonExitClick()
        {
            if (MatchDone != null)
                MatchDone(this, EventArgs.Empty);
        }
 
        public void OnButtonLoadLevelClick()
        {
            if (LoadLevel != null)
                LoadLevel(_testLevelIndex.text);
        }
        public void OnButtonTestSearchClick()
        {
            if (TestSearch != null)
            {
                TestSearch(this, EventArgs.Empty);
            }
        }

        public void OnButtonTestEffect1()
        {
            if (TestEffect1 != null)
            {
                TestEffect1(this, EventArgs.Empty);
            }
        }
        public void OnButtonTestEffect2()
        {
            if (TestEffect2 != null)
            {
                TestEffect2(this, EventArgs.Empty);
            }
        }
        
        public void OnButtonTestEffect3()
        {
            if (TestEffect3 != null)
            {
                TestEffect3(this, EventArgs.Empty);
            }
        }
        
        public void OnButtonTestEffect4()
        {
            if (TestEffect4 != null)
            {
                TestEffect4(this, EventArgs.Empty);
            }
        }
        
        [SerializeField]
        private Button _testFlyButton;
        
        public void OnButtonTestFly()
        {
            if (TestItemFly != null)
            {
                // The sender is the fly button's Transform, which gives subscribers that button's
                // position in the scene.
                TestItemFly(_testFlyButton.transform, EventArgs.Empty);
            }
        }
    }
}
