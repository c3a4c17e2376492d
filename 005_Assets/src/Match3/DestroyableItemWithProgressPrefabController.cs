/*
 * Writes the health ratio, optionally inverted, to a material float.
 */
using UnityEngine;

namespace Match3 {
	public class DestroyableItemWithProgressPrefabController : DestroyableItemPrefabController {
		[SerializeField] private SpriteRenderer _hpRenderer;
		[SerializeField] private float _lowerFillRateBound;
		[SerializeField] private string _fillRatePropertyName;
		[SerializeField] private bool _inverse;
		[SerializeField] private float _upperFillRateBound = 1f;

		public override void SetHp(int curHp, int maxHp) {
			base.SetHp(curHp, maxHp);
			// The divisor is at least 1, so maxHp 0 divides by 1. For example, 3 of 4 gives 0.75,
			// or 0.25 when inverted, which is then lerped between the bounds.
			float f = curHp * 1f / Mathf.Max(maxHp, 1f);
			_hpRenderer.material.SetFloat(_fillRatePropertyName, Mathf.Lerp(_lowerFillRateBound, _upperFillRateBound, _inverse ? 1f - f : f));
		}
	}
}
