// Stand-in for Zenject's SceneContext and IInitializable (outside library): Awake runs the installers
// and the NonLazy roots, Start the IInitializables.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    public interface IInitializable
    {
        void Initialize();
    }

    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers { get; set; } = new List<MonoInstaller>();

        public DiContainer Container { get; private set; }

        private void Awake()
        {
            Install();
        }

        public void Install()
        {
            // This stub's container has no parent; in Zenject a SceneContext's container is a
            // child of the ProjectContext's.
            Container = new DiContainer();
            Container.BindInstance(this);
            foreach (var installer in Installers)
            {
                Container.Inject(installer);
                installer.InstallBindings();
            }
            Container.ResolveRoots();
        }

        private void Start()
        {
            foreach (var initializable in Container.ResolveAll<IInitializable>().Distinct().ToList())
            {
                initializable.Initialize();
            }
        }
    }
}
