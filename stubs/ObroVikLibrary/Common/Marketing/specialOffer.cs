// Stand-in for the maker's library special offer (ObroVik.AddIns.Common.specialOffer): shows the
// vendor's current offer, which an online ad service supplies. The stand-in has no such service,
// so there is no offer and nothing is shown.
namespace ObroVik.AddIns.Common
{
    public static class specialOffer
    {
        public static void Execute()
        {
        }
    }
}
