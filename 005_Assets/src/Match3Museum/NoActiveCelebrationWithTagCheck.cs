/*
 * A condition check that looks at the celebrations the manager holds and is handed to PassedWith
 * as true only when none of them is both active and tagged with the TagNames value named by the
 * check data. It is re-evaluated whenever a subscribed celebration changes state.
 */
using System;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;
using Match3;
using UnityEngine;

namespace Match3Museum
{
    public class NoActiveCelebrationWithTagCheck : CheckBase
    {
        private readonly IImprovedCelebrationsManager _celebrationsManager;
        private readonly ICelebrationTagManager _tagManager;
        
        
        public NoActiveCelebrationWithTagCheck
        (
            IImprovedCelebrationsManager celebrationsManager,
            ICelebrationTagManager celebrationTagManager,
            CheckData checkData
        ) : base(checkData)
        {
            _celebrationsManager = celebrationsManager;
            _tagManager = celebrationTagManager;
        }


        public override bool Passed()
        {
            // The check data's value is turned into text and parsed as a TagNames name, and
            // Enum.Parse throws if it names no member.
            var enumName = (TagNames) Enum.Parse(typeof(TagNames), _data.value.ToString());
            
            // With no celebrations, Any is false, so the negated value handed to PassedWith is
            // true.
            return PassedWith
            (!_celebrationsManager.Celebrations.Any
            (
                c => c.CurrentState.IsActive() 
                     && _tagManager.HasTag(c.CelebrationTypeInfo, enumName)
            ));
        }


        public override void Subscribe()
        {
            // Handlers are attached only to the celebrations present when this is called.
            foreach (var celebration in _celebrationsManager.Celebrations)
            {
                celebration.StateChanged += HandleCelebrationStateChanged;
            }
        }


        public override void Unsubscribe()
        {
            foreach (var celebration in _celebrationsManager.Celebrations)
            {
                celebration.StateChanged -= HandleCelebrationStateChanged;
            }
        }


        private void HandleCelebrationStateChanged(object sender, Common.EventArgsGeneric<CelebrationStates> e)
        {
            OnChanged();
        }
    }
}
