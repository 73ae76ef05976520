/*
 * Classifies the command line of a tool that sleeps for a given time. Create builds an instance
 * and runs Execute at once, so Result is fixed when Create returns. Exactly one argument is
 * accepted, and it must be either a help switch or a duration that ParseTimeSpan can read.
 * Duration parses that same argument again on demand and may be read only when Result is Sleep.
 */
using System;
using System.Globalization;
using System.Text;

namespace NasControl
{
  internal sealed class ArgumentCheck
  {
    private string[] myArguments;
    private CheckResult myResult;

    private ArgumentCheck(string[] arguments)
    {
      myArguments = arguments;
      myResult = CheckResult.Invalid;
    }

    public CheckResult Result
    {
      get
      {
        return myResult;
      }
    }

    public TimeSpan Duration
    {
      get
      {
        if (myResult != CheckResult.Sleep)
        {
          throw new NotSupportedException();
        }

        // Execute already saw this parse succeed when it set Sleep, so Value is not null here.
        return ParseTimeSpan(myArguments[0]).Value;
      }
    }

    public static String HelpText
    {
      get
      {
        StringBuilder b = new StringBuilder();
        b.AppendLine();
        b.AppendLine("Sleep - Lets the current thread sleep");
        b.AppendLine("Valid arguments:");
        b.AppendLine("-? ... displays this helptext");
        b.AppendLine("[number] ... lets the thread sleep for [number] milliseconds");
        b.AppendLine("[timespan] ... lets the thread sleep for a timespan");
        b.AppendLine("A timespan must be formatted like dd.hh:mm:ss.mm");
        b.AppendLine();
        return b.ToString();
      }
    }

    public static ArgumentCheck Create(string[] arguments)
    {
      ArgumentCheck check = new ArgumentCheck(arguments);
      check.Execute();
      return check;
    }

    private void Execute()
    {
      // A null array, no arguments or two or more arguments are all Invalid.
      if (myArguments == null || myArguments.Length != 1)
      {
        myResult = CheckResult.Invalid;
        return;
      }

      string arg = myArguments[0];

      // Case is ignored, so "/HELP" and "-H" also match.
      if (IsHit(arg, "/?", "-?", "/help", "-help", "/h", "-h"))
      {
        myResult = CheckResult.ShowHelp;
        return;
      }

      if (ParseTimeSpan(myArguments[0]).HasValue)
      {
        myResult = CheckResult.Sleep;
        return;
      }

      myResult = CheckResult.Invalid;
    }

    private static bool IsHit(string compare, params string[] s)
    {
      foreach (string item in s)
      {
        if (String.Equals(compare, item, StringComparison.InvariantCultureIgnoreCase))
        {
          return true;
        }
      }

      return false;
    }

    private static TimeSpan? ParseTimeSpan(string value)
    {
      double doubleValue;
      // A plain number counts as milliseconds in the current culture, e.g. "1500" gives 1.5
      // seconds. NumberStyles.Number also allows group separators, so "1,500" gives 1500 under
      // en-US.
      if (Double.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out doubleValue)
        && doubleValue >= 0 && doubleValue <= Int32.MaxValue)
      {
        return TimeSpan.FromMilliseconds(doubleValue);
      }

      TimeSpan timeSpanValue;
      // Text that is not a number is read as a TimeSpan, e.g. "00:00:05" gives 5 seconds. Negative
      // values and values above Int32.MaxValue milliseconds are rejected, which keeps the value
      // within what Thread.Sleep accepts.
      if (TimeSpan.TryParse(value, out timeSpanValue)
        && timeSpanValue >= TimeSpan.Zero && timeSpanValue.TotalMilliseconds <= Int32.MaxValue)
      {
        return timeSpanValue;
      }

      return null;
    }
  }
}
