/*
 * The outcome of argument checking, and Main branches on it.
 */
namespace NasControl
{
  internal enum CheckResult
  {
    Invalid,
    Sleep,
    ShowHelp
  }
}
