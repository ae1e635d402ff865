// Stand-in for the host's plug-in API.
namespace Resto.Front.Api.Data.Assortment
{
    public interface IProductScale
    {
        IProductSize DefaultSize { get; }
    }
}
