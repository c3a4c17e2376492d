/*
 * Holds currency bindings, each with a group, an item type, a priority and a tag, and resolves a
 * group to its highest-priority binding. Every add raises BindingsChanged, and so does every
 * removal that matches; removal by tag drops all bindings that share that tag.
 */
namespace Assets.scripts.Common.Bindings
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using global::Common;

  public class CurrencyBindings : ICurrencyBindings
  {
    private readonly List<CurrencyBindingWithPriority> _currentBindings = new List<CurrencyBindingWithPriority>();

    public event EventHandler BindingsChanged;

    public CurrencyBindingWithPriority GetCurrencyDescriptionByGroup(CurrencyGroups group)
    {
      // OrderBy is stable, so on equal priorities the binding added last wins: with priorities 1,
      // 5, 5 in that order, the second 5 is picked. The result is null if the group has no
      // binding.
      var binding = this._currentBindings.OrderBy(b => b.Priority).LastOrDefault(b => b.Group == group);

      return binding;
    }

    public CurrencyItemType GetCurrencyByGroup(CurrencyGroups group)
    {
      var binding = this._currentBindings.OrderBy(b => b.Priority).LastOrDefault(b => b.Group == group);
      if (binding != null)
      {
        return binding.ItemType;
      }

      return CurrencyItemType.Unknown;
    }

    public CurrencyBindingWithPriority AddCurrencyToGroup(CurrencyGroups group, CurrencyItemType itemType, int priority)
    {
      var binding = new CurrencyBindingWithPriority(@group, itemType, priority);

      this.AddCurrencyBinding(binding);
      
      return binding;
    }

    public void AddCurrencyBinding(CurrencyBindingWithPriority binding)
    {
      this._currentBindings.Add(binding);

      this.OnBindingsChanged();
    }

    public void RemoveCurrencyBinding(Tag tag)
    {
      int removedCount = this._currentBindings.RemoveAll(b => b.Tag == tag);
      // No event is raised when nothing matched the tag.
      if (removedCount > 0)
      {
        this.OnBindingsChanged();
      }
    }

    protected virtual void OnBindingsChanged()
    {
      var handler = this.BindingsChanged;
      if (handler != null)
        handler(this, EventArgs.Empty);
    }
  }
}
