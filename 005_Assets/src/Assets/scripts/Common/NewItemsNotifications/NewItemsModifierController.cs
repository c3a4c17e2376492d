using Common;
using JetBrains.Annotations;

namespace Assets.scripts.Common.NewItemsNotifications
{
    /// <summary>
    /// Контроллер, связывающий и сопоставляющий две сущности:
    /// — модификаторов NewItemsModifier
    /// — менеджера файлов-баб NewItemsManager
    /// </summary>
    public class NewItemsModifierController : INewItemsModifierController
    {
        //ссылка на менеджер файлов-баб
        private readonly INewItemsManager _manager = null;

        /// <summary>
        /// Each modifier is created here and reached only through its event subscriptions; no
        /// reference is kept, so the controller cannot unsubscribe them later.
        /// </summary>
        public NewItemsModifierController([NotNull] System.Collections.Generic.List<NewItemsModifierTypes> types, [NotNull] INewItemsModifierFactory factory, [NotNull] INewItemsManager manager)
        {
            _manager = manager;
            foreach (NewItemsModifierTypes t in types)
            {
                // One modifier per listed type; a duplicate type in the list creates a second
                // modifier and every notice is then forwarded twice.
                INewItemsModifier mod = factory.Create(t);
                mod.Added += HandleAdded;
                mod.Removed += HandleRemoved;
                mod.GroupRemoved += HandleGroupRemoved;
                mod.GroupWithPrefixRemoved += HandleGroupWithPrefixRemoved;
            }
        }

        private void HandleGroupWithPrefixRemoved(object sender, EventArgsGeneric<NewItemTypes, string> e)
        {
            // Removes every stored entry of this item type whose key starts with the given prefix.
            _manager.RemoveWithPrefix(e.SomeFirstObject, e.SomeSecondObject);
        }

        /// <summary>
        /// Обнаружены просмотренные файлы-баб, что существуют по данному типу новых предметов
        /// Отдаём менеджеру на удаление
        /// </summary>
        private void HandleGroupRemoved(object sender, EventArgsGeneric<NewItemTypes> e)
        {
            // Drops all stored entries for the whole item type, not a single key.
            _manager.Remove(e.SomeObject);
        }

        /// <summary>
        /// Обнаружены просмотренные файлы-баб, что существуют по данному типу новых предметов
        /// Отдаём менеджеру на удаление
        /// </summary>
        private void HandleRemoved(object sender, EventArgsGeneric<NewItemTypes, string> e)
        {
            _manager.Remove(e.SomeFirstObject, e.SomeSecondObject);
        }

        /// <summary>
        /// Занесли новый предмет в коллекцию
        /// Отдаём менеджеру на запись
        /// </summary>
        private void HandleAdded(object sender, EventArgsGeneric<NewItemTypes, string> e)
        {
            _manager.Add(e.SomeFirstObject, e.SomeSecondObject);
        }
    }
}
