// Stand-in for the COM part of System.Runtime.InteropServices.Marshal, compiled into each add-in part.
// Excel's objects here are the in-memory stand-in (stubs/Excel), not COM objects, so there is no reference
// count to release; the runtime's own ReleaseComObject would throw for them. A type in the part's own source
// takes precedence over mscorlib's (warning CS0436).
namespace System.Runtime.InteropServices
{
    internal static class Marshal
    {
        internal static int ReleaseComObject(object o)
        {
            return 0;
        }
    }
}
