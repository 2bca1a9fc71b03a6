/*
 * Exposes a fixed marker string that stands for an empty system response.
 */
namespace Evrifen.Dialog
{
    public static class SystemResponse
    {

        private const string empty = @"##empty";

        public static string Empty
        {
            get { return empty; }
        }
    }
}
