/*
 * Base class for item movement. MoveData describes a finished move, and subclasses supply the
 * speed. The base MoveStart raises ItemStartMove. The base MoveFinish reports a single-item move
 * whose target index is -1. AllItemMoveDone is raised only when a subclass calls OnAllMoveDone.
 */
namespace Match3
{
    using System;
    using Common;

    public class MoveData
    {
        public IItem itemFrom;
        public int indexFrom;
        public IItem itemTo;
        public int indexTo;
    }

    public abstract class ItemMoveBehaviour : IItemMoveBehaviour
    {
		public event EventHandler<EventArgsGeneric<MoveData>> ItemMoveDone;
		public event EventHandler AllItemMoveDone;
		public event EventHandler ItemStartMove;
		
        public abstract float Speed { get; }

        public virtual void MoveStart(IItem item)
        {
            OnItemStartMove();
        }

        public virtual void MoveFinish(IItem item, int indexSlot)
        {
            var moveData = new MoveData();
            moveData.itemFrom = item;
            moveData.indexFrom = indexSlot;
            // -1 marks that there is no target slot, and itemTo stays null.
            moveData.indexTo = -1;
            
            OnItemMoveDone(moveData);
        }

        protected void OnItemMoveDone(MoveData moveData)
        {
	        // Copying the delegate before the null check keeps an unsubscribe between the check
	        // and the call from causing a null invocation.
	        var handler = ItemMoveDone;
	        if(handler != null) handler(this, new EventArgsGeneric<MoveData>(moveData));
        }

        protected  void OnAllMoveDone()
        {
	        var handler = AllItemMoveDone;
	        if(handler != null) handler(this, EventArgs.Empty);
        }
        
        protected void OnItemStartMove()
        {
	        var handler = ItemStartMove;
	        if(handler != null) handler(this, EventArgs.Empty);
        }
    }
}
