/*
 * Contract for running one full round of site checks.
 */
namespace Evrifen.Sysanor.Site.Pinger
{
    public interface IPingerProcessor
    {
        void Process();
    }
}
