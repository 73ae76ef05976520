/*
 * Entry point. Invalid arguments print the help text and return exit code 1. A valid duration
 * blocks the thread for that long, and a help switch prints the help text. Both of these return 0.
 */
using System;
using System.Threading;

namespace NasControl
{
  internal class Program
  {
    private static int Main(string[] args)
    {
      ArgumentCheck check = ArgumentCheck.Create(args);
      if (check.Result == CheckResult.Invalid)
      {
        Console.Write(ArgumentCheck.HelpText);
        return 1;
      }
      else if (check.Result == CheckResult.Sleep)
      {
        Thread.Sleep(check.Duration);
      }
      else
      {
        Console.Write(ArgumentCheck.HelpText);
      }
      return 0;
    }
  }
}
