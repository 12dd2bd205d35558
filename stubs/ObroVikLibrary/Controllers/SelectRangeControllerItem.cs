// Stand-in for the maker's library range-box controller item
// (ObroVik.AddIns.Controllers.SelectRangeControllerItem): what a range edit box has picked, as a
// RangeWrapper (range, header rows, sheet, workbook); Reset picks another address.
namespace ObroVik.AddIns.Controllers
{
    public class SelectRangeControllerItem
    {
        public RangeWrapper SelectedRange { get; private set; }

        /// <summary>Picks the range at the address, keeping the header rows; null clears it.</summary>
        public void Reset(string address)
        {
            RangeWrapper picked = new RangeWrapper(string.IsNullOrEmpty(address) ? null : RangeWrapper.GetRangeByAddress(address));
            picked.HeaderRowsCount = SelectedRange.HeaderRowsCount;
            SelectedRange = picked;
        }
    }
}
