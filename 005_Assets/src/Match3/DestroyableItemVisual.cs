/*
 * Shows a destroyable item either as a sprite or as an instantiated prefab placed under a holder
 * transform, chosen by the description's visual type. A resources manager must be supplied through
 * one of the Initialize overloads before SetItem loads anything; the second overload copies it
 * from another visual. SetItem clears the previous look through DisposeItem and then builds the
 * new one. SetHp forwards health only while a prefab controller exists.
 */
using Common;
using UnityEngine;

namespace Match3 {
	public class DestroyableItemVisual : MonoBehaviour {
		[SerializeField] private SpriteRenderer _spriteRenderer;
		[SerializeField] private Transform _prefabParent;

		private IResourcesManager _resourcesManager;

		private DestroyableItemVisualDescription _currentDescription;
		private DestroyableItemPrefabController _currentPrefab;
		
		public DestroyableItemVisualDescription CurrentDescription => _currentDescription;

		public void Initialize(IResourcesManager resourceManager) {
			_resourcesManager = resourceManager;
		}
		
		public void Initialize(DestroyableItemVisual visual) {
			_resourcesManager = visual._resourcesManager;
		}
		
		public void SetHp(int curHp, int maxHp) {
			if (_currentPrefab != null) {
				_currentPrefab.SetHp(curHp, maxHp);
			}
		}
		
		public void DisposeItem() {
			if (_currentDescription != null) {
				switch (_currentDescription.VisualType) {
					case DestroyableItemVisualTypes.Unknown:
						break;
					case DestroyableItemVisualTypes.Sprite:
						// The sprite stays assigned, and a transparent color hides it. SetItem
						// sets the color back to white.
						_spriteRenderer.color = Color.clear;
						break;
					case DestroyableItemVisualTypes.Prefab:
						if (_currentPrefab != null) {
							Destroy(_currentPrefab.gameObject);
						}

						_currentPrefab = null;
						break;
				}
			}
			// Cleared for every visual type, so a later SetItem with the old description is not
			// skipped.
			_currentDescription = null;
		}

		public void SetItem(DestroyableItemVisualDescription description) {
			// An identical reference returns early, so repeated calls never reload or
			// re-instantiate.
			if (description == _currentDescription) return;
			DisposeItem();
			_currentDescription = description;
			// A null description clears the visual and leaves nothing shown.
			if (_currentDescription == null) return;
			switch (_currentDescription.VisualType) {
				case DestroyableItemVisualTypes.Unknown:
					break;
				case DestroyableItemVisualTypes.Sprite:
					_spriteRenderer.color = Color.white;
					_spriteRenderer.sprite = _resourcesManager.LoadResource<Sprite>(_currentDescription.Identifier);
					break;
				case DestroyableItemVisualTypes.Prefab:
					var prefab = _resourcesManager.LoadResource<GameObject>(_currentDescription.Identifier);
					var container = Instantiate(prefab);
					if (container != null) {
						_currentPrefab = container.GetComponent<DestroyableItemPrefabController>();
						// An object without a controller is destroyed, leaving _currentPrefab null
						// so that SetHp and DisposeItem skip it.
						if (_currentPrefab == null) {
							Destroy(container);
						} else {
							// Passing false keeps the prefab's local pose relative to the holder.
							_currentPrefab.transform.SetParent(_prefabParent.transform, false);
						}
					}
					break;
			}
		}
	}
}
