// Stand-in for the plug-in maker's SDK: the plug-in's constants.
namespace Plugin.Sdk.Interfaces
{
    public interface IGeneralConstantsService
    {
        string IikoUserPin { get; }
    }
}
