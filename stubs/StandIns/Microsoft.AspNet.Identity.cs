// Stand-in for Microsoft.AspNet.Identity (no registry serves it): only the members Evrifen calls.
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    public class IdentityMessage
    {
        public string Destination { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }
    }

    public interface IIdentityMessageService
    {
        Task SendAsync(IdentityMessage message);
    }
}
