/*
 * Builds one Unity container on the first GetContainer call and registers the processor and the
 * pinger. The pinger's registration name must equal PingerType.Movies.ToString(), the key
 * PingerProcessor resolves with.
 */
using System;
using Unity;

namespace Evrifen.Sysanor.Site.Pinger
{
    public class UnityPingerContainer
    {
        private static readonly Lazy<IUnityContainer> Container = new Lazy<IUnityContainer>(() =>
        {
            var container = new UnityContainer();
            RegisterTypes(container);

            return container;
        });

        public static IUnityContainer GetContainer()
        {
            return Container.Value;
        }


        private static void RegisterTypes(IUnityContainer container)
        {


            container.RegisterType<IPingerProcessor, PingerProcessor>();
            container.RegisterType<IPinger, TorretorMoviesPinger>(PingerType.Movies.ToString());



        }

    }
}
