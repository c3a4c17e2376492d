/*
 * Declares an objective view that takes a Sprite and a text.
 */
using UnityEngine;

namespace Match3Museum {
    public interface IGroupMatch3Objecive 
    {
        void SetImage(Sprite sprite);
        void SetText(string text);
    }
}
