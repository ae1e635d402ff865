// Stand-in for the host's plug-in API.
namespace Resto.Front.Api.Data.Orders
{
    public interface IOrderGuestItem
    {
    }
}
