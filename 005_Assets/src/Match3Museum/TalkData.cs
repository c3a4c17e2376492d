/*
 * Plain holder that links a talk visual, a character ID and that talk's instance GameObject.
 */
using Common;
using Fungus;
using UnityEngine;


namespace Match3Museum
{
    public class TalkData
    {
        public ICharacterTalkVisual talkVisual;
        public int characterID;
        public GameObject instTalk;
    }
}
