/*
 * Builds tutorial step objects from a TutorialSteps value. TutorialFactory maps each supported
 * value to one concrete step class and obtains it from the injected pool manager. It passes the
 * step value first, followed by the caller's arguments. TutorialStepFactory adds no members of its
 * own; it fixes Zenject's generic factory to the same parameter and result types as
 * TutorialFactory.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using Zenject;

namespace Match3Museum
{
    public class TutorialStepFactory : Factory<TutorialSteps, object[], ITutorial>
    {
    }

    public class TutorialFactory : IFactory<TutorialSteps, object[], ITutorial>
    {
        /// <summary>
        /// Every step object comes from this pool manager's Create, never from a direct constructor
        /// call.
        /// </summary>
        private readonly IPoolManager _poolManager;

        public TutorialFactory(IPoolManager poolManager)
        {
            _poolManager = poolManager;
        }

        /// <summary>
        /// arr holds any extra arguments; with none it is empty, and objects then holds just the
        /// step value. Passing an explicit null array makes AddRange throw ArgumentNullException.
        /// </summary>
        public ITutorial Create(TutorialSteps tutorStep, params object[] arr)
        {
            // The step value is prepended. For example, Create(TutorialSteps.M3_Ice, a, b) yields
            // objects [M3_Ice, a, b], so the created step receives its own step value ahead of the
            // caller's arguments.
            List<object> arrs = new List<object>();
            arrs.Add(tutorStep);
            arrs.AddRange(arr);
            object[] objects = arrs.ToArray();

            // There is one case per supported step, and class names do not always mirror the enum
            // name. M3_TurnCount gives TutorialM3TurnsCountStep and M3_UseShowel gives
            // TutorialM3UseShovelStep, so read the case rather than infer the class. A new step
            // value needs a case here, or it falls to the default and throws.
            switch (tutorStep)
            {
                // Match-3 (M3_) and museum (MUSEUM_) steps share one switch, and case order has no
                // effect on which class is built.
                case TutorialSteps.M3_First:
                    return _poolManager.Create<TutorialM3FirstStep>(objects);
                case TutorialSteps.M3_CollectItems:
                    return _poolManager.Create<TutorialM3CollectItemsStep>(objects);
                case TutorialSteps.M3_CreateBomb01:
                    return _poolManager.Create<TutorialM3CreateBomb01Step>(objects);
                case TutorialSteps.M3_UseBomb01:
                    return _poolManager.Create<TutorialM3UseBomb01Step>(objects);
                case TutorialSteps.MUSEUM_SelectBoost:
                    return _poolManager.Create<TutorialMuseumSelectBoostStep>(objects);
                case TutorialSteps.MUSEUM_ChangeArtefact:
                    return _poolManager.Create<TutorialMuseumChangeArtefactStep>(objects);
                case TutorialSteps.MUSEUM_UpgradeArtefact:
                    return _poolManager.Create<TutorialMuseumUpgradeArtefactsStep>(objects);
                case TutorialSteps.MUSEUM_Social:
                    return _poolManager.Create<TutorialMuseumSocialStep>(objects);
                case TutorialSteps.MUSEUM_RewardChapter:
                    return _poolManager.Create<TutorialMuseumRewardChapterStep>(objects);
                case TutorialSteps.M3_Ground:
                    return _poolManager.Create<TutorialM3GoundStep>(objects);
                case TutorialSteps.M3_Cap:
                    return _poolManager.Create<TutorialM3CapStep>(objects);
                case TutorialSteps.M3_Border:
                    return _poolManager.Create<TutorialM3BorderStep>(objects);
                case TutorialSteps.M3_Chest:
                    return _poolManager.Create<TutorialM3ChestStep>(objects);
                case TutorialSteps.M3_Ice:
                    return _poolManager.Create<TutorialM3IceStep>(objects);
                case TutorialSteps.M3_Chain:
                    return _poolManager.Create<TutorialM3ChainStep>(objects);
                case TutorialSteps.M3_Weight:
                    return _poolManager.Create<TutorialM3WeightStep>(objects);

                // The cases from here on follow the same pattern, one enum value to one class,
                // with the same objects array passed through.
                case TutorialSteps.M3_Crate:
                    return _poolManager.Create<TutorialM3CrateStep>(objects);
                case TutorialSteps.M3_ShowBomb04:
                    return _poolManager.Create<TutorialM3ShowBomb04Step>(objects);
                case TutorialSteps.M3_UseShowel:
                    return _poolManager.Create<TutorialM3UseShovelStep>(objects);
                case TutorialSteps.M3_ShowHidden:
                    return _poolManager.Create<TutorialM3ShowHiddenStep>(objects);
                case TutorialSteps.M3_ShowBomb03:
                    return _poolManager.Create<TutorialM3ShowBomb03Step>(objects);
                case TutorialSteps.M3_Lightning:
                    return _poolManager.Create<TutorialM3LightningStep>(objects);
                case TutorialSteps.M3_UseLightning:
                    return _poolManager.Create<TutorialM3UseLightningStep>(objects);
                case TutorialSteps.M3_LightningProgress:
                    return _poolManager.Create<TutorialM3LightningProgressStep>(objects);
                case TutorialSteps.M3_TurnCount:
                    return _poolManager.Create<TutorialM3TurnsCountStep>(objects);
                case TutorialSteps.M3_UseBomb02:
                    return _poolManager.Create<TutorialM3UseBomb02Step>(objects);
                case TutorialSteps.M3_CreateBomb02:
                    return _poolManager.Create<TutorialM3CreateBomb02Step>(objects);
                // The two museum objective steps map to classes whose names lack the Step suffix.
                case TutorialSteps.MUSEUM_TakeFirstObjective:
                    return _poolManager.Create<TutorialMuseumTakeFirstObjective>(objects);
                case TutorialSteps.MUSEUM_TakeFirstObjectiveSelect:
                    return _poolManager.Create<TutorialMuseumTakeFirstObjectiveSelect>(objects);

                // Any value without a case ends here, including an integer cast outside the
                // defined members, and throws a UnityException naming the value.
                default:
                    throw new UnityException("Invalid TutorialSteps type " + tutorStep);
            }
        }
    }
}
