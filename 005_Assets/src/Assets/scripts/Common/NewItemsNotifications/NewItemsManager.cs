/*
 * Keeps an in-memory list of "new item" records, each a type plus an id, and persists it under the
 * "new_items" key. The list is written into the repository just before the save manager stores it,
 * and replaced when game state is read back. Once game state is overwritten, listeners are
 * notified per type. Add and the Remove overloads change the list and raise Changed with the
 * affected type, so listeners can refresh.
 */
using Common;
using System.Collections.Generic;
using System.Linq;
using Match3Museum;

namespace Assets.scripts.Common.NewItemsNotifications
{
    public class NewItemsManager : INewItemsManager
    {
        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;

        /// <summary>
        /// Load replaces this reference, so read-only views handed out by GetItems before a load
        /// still wrap the old list.
        /// </summary>
        private List<NewItemData> _newItems = new List<NewItemData>();

        public NewItemsManager(ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;

            _saveManager.BeforeSavingToRepository += Save;
            _gameInitializator.UpdateGameStateFromRepository += Load;
            _gameInitializator.AfterOverwriteGameState += HandleAfterLoad;
        }

        /// <summary>
        /// Load swaps the list without raising Changed, so this raises it once per distinct type.
        /// For example, two records of one type and one of another give two events.
        /// </summary>
        private void HandleAfterLoad(object sender, EventArgsGeneric<bool> e)
        {
            foreach (var type in _newItems.Select(i => i.Type).Distinct())
            {
                OnChanged(new EventArgsGeneric<NewItemTypes>(type));
            }
        }

        private void Load(object sender, EventArgsGeneric<IDataRepository> e)
        {
            _newItems = e.SomeObject.GetArray<NewItemData>("new_items");
        }

        private void Save(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("new_items", _newItems);
        }

        public event System.EventHandler<EventArgsGeneric<NewItemTypes>> Changed;

        public IEnumerable<NewItemData> GetItems()
        {
            return _newItems.AsReadOnly();
        }

        public IEnumerable<NewItemData> GetItems(NewItemTypes type)
        {
            // Deferred query: the filter runs only when enumerated, so it sees the list as it is
            // at that moment.
            return _newItems.Where(i => i.Type == type);
        }

        public void Add(NewItemTypes type, string id)
        {
            Add(new NewItemData(type, id));
        }

        public void Add(NewItemData data)
        {
            // Relies on NewItemData's equality. A duplicate is ignored and raises no event.
            if (!_newItems.Contains(data))
            {
                _newItems.Add(data);
                OnChanged(new EventArgsGeneric<NewItemTypes>(data.Type));
            }
        }

        public void Remove(NewItemData data)
        {
            Remove(data.Type, data.Id);
        }

        public void Remove(NewItemTypes type)
        {
            _newItems.RemoveAll(i => i.Type == type);
            // Changed is raised even when no record matched.
            OnChanged(new EventArgsGeneric<NewItemTypes>(type));
        }

        public void Remove(NewItemTypes type, string id)
        {
            _newItems.RemoveAll(i => i.Type == type && i.Id == id);
            OnChanged(new EventArgsGeneric<NewItemTypes>(type));
        }

        public void RemoveWithPrefix(NewItemTypes type, string prefix)
        {
            // An empty prefix matches every id of the given type.
            _newItems.RemoveAll(i => i.Type == type && i.Id.StartsWith(prefix));
            OnChanged(new EventArgsGeneric<NewItemTypes>(type));
        }

        protected virtual void OnChanged(EventArgsGeneric<NewItemTypes> e)
        {
            // Copying to a local keeps a subscriber that unsubscribes between the check and the
            // call from causing a null invocation.
            var handler = Changed;
            if (handler != null) handler(this, e);
        }
    }
}
