/*
 * AI action that removes its entity from the characters manager by ID, then calls EndAction with
 * true in the same step, so it finishes synchronously.
 */
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class AIDestroyEntity : AIAction
    {
        private readonly ICharactersManager _charactersManager;

        public AIDestroyEntity(IEntityController entity, ICharactersManager charactersManager) : base(entity, AIActionID.DestroyEntityAction)
        {
            _charactersManager = charactersManager;
        }

        protected override void DoAction()
        {
            _charactersManager.Remove(_entity.ID);

            EndAction(true);
        }


    }
}
