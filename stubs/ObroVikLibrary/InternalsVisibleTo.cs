// Stand-in for the maker's library assembly attributes: the wizard parts override the library's
// internal step members (CustomTab.Initialize, Validate, ...), so the library opens its internals
// to them, as the real one did for its add-ins.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("XLMergeTables.001")]
[assembly: InternalsVisibleTo("XLMergeTables.002")]
