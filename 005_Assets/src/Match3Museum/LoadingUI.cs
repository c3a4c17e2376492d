/*
 * Draws loading text as an immediate-mode GUI button on a 700 by 400 virtual canvas stretched to
 * fill the screen; Init must set the text callback before OnGUI runs.
 */
using System;
using UnityEngine;

namespace Match3Museum
{
	public class LoadingUI : MonoBehaviour
	{
		private Func<string> _getText;
		public void Init(Func<string> getText)
		{
			_getText = getText;
		}

		 void OnGUI()
		{
			GUI.backgroundColor = Color.gray;
			GUI.color = Color.white;
			const float w = 700;
			const float h = 400;
			Vector2 scale = new Vector2(Screen.width / w, Screen.height / h);
			GUI.matrix = (Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1)));

			string text = _getText();
			if(text != null && text != string.Empty)
			{
				if(GUI.Button(new Rect(w * 0.2f, h * 0.3f - 30, w * 0.6f, 60), text))
				{
				}
			}
		}
	}
}
