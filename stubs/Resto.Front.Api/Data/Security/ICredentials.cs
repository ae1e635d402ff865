// Stand-in for the host's plug-in API.
namespace Resto.Front.Api.Data.Security
{
    public interface ICredentials
    {
    }
}
