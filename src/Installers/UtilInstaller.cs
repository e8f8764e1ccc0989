/*
 * A Zenject installer that binds the open generic ILazyInject to LazyInjectDelegate as single, and
 * binds the interfaces of the delegate disposer.
 */
using RALVALOR.Core.Util.Zenject;
using Zenject;

namespace RALVALOR.Core.Installers
{
    public class UtilInstaller : Installer<UtilInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind(typeof(ILazyInject<>)).To(typeof(LazyInjectDelegate<>)).AsSingle();
            Container.BindInterfacesTo<LazyInjectDelegateDisposer>().AsSingle();
        }
    }
}
