// Stand-in for the host's plug-in API: what signing in gives.
namespace Resto.Front.Api.Data.Security
{
    public interface ICredentials
    {
    }
}
