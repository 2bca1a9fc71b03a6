/*
 * Resolves the processor from the Unity container and runs it once.
 */
using Unity;

namespace Evrifen.Sysanor.Site.Pinger
{
    public class Program
    {
        public static void Main(string[] args)
        {
            UnityPingerContainer.GetContainer().Resolve<IPingerProcessor>().Process();
        }
    }
}
