/*
 * Declares a delegate type for handlers that take a single object argument.
 */
namespace ObroVik.AddIns.XLMergeTables
{
  internal delegate void AsyncHandler(object param);
}
