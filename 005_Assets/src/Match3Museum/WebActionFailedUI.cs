/*
 * Draws a full-screen immediate-mode button that reports an internet error with the text given to
 * Init; pressing it runs the stored action, if any, then destroys this game object.
 */
using System;
using UnityEngine;

namespace Match3Museum
{
    public class WebActionFailedUI : MonoBehaviour
    {
        private string _text;
        private Action _action;

        public void Init(string text, Action action)
        {
            _action = action;
            _text = text;
        }

        private void OnGUI()
        {
            GUI.backgroundColor = Color.gray;
            GUI.color = Color.white;
            float width = 700, height = 400;
            // Scales a fixed 700 by 400 layout to the screen, so the button fills it, stretching
            // unevenly.
            Vector2 resRatio = new Vector2(Screen.width / width, Screen.height / height);
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resRatio.x, resRatio.y, 1)); // Hack to scale GUI alone
            if (GUI.Button(new Rect(0, 0, width, height), "Internet error." + _text + " Press when ready."))
            {
                if (_action != null)
                {
                    _action();
                }
                Destroy(gameObject);
            }
        }
    }
}
