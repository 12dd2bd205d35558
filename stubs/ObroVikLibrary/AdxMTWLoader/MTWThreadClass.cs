// Stand-in for the maker's loader class (AdxMTWLoader.MTWThreadClass): the type the add-in hands
// to AdxThreadInfoProperties.Init to name its product to the licence code.
namespace AdxMTWLoader
{
    public class MTWThreadClass
    {
    }
}
