/*
 * Names used as keys for pinger registrations in the container.
 */
namespace Evrifen.Sysanor.Site.Pinger
{
   public enum PingerType
    {
        Movies
    }
}
