/*
 * Base class of a command-line program: registers its options, reads them from the arguments
 * given to Enter, and writes the usage instead of running Main when they are wrong.
 */
using System;
using System.Collections.Generic;

namespace LR.App {
  /// <summary>
  /// Arguments are scanned in order and each must exactly equal "-" plus a registered short name or
  /// "--" plus a long name. An option that takes a value consumes the next argument as its value.
  /// Enter stores the arguments, runs AdjustCmdLineOptions, and calls Main only if that succeeds.
  /// Otherwise it prints UsageLines and one syntax/description line per option in registration
  /// order, and returns 1. GetOption reads the stored values later, on demand.
  /// </summary>
  public abstract class CmdLineApp {
    class CmdLineOption {
      public string m_longName, m_defaultValue, m_syntax, m_description, m_value;
      public char m_shortName;
      public bool m_hasValue;
    }

    List<CmdLineOption> m_options = new List<CmdLineOption>();
    string[] m_args;

    protected void AddCmdLineOption(string longName, char shortName, bool hasValue, bool required,
        string defaultValue, string syntax, string description) {
      m_options.Add(new CmdLineOption { m_longName = longName, m_shortName = shortName, m_hasValue = hasValue,
        m_defaultValue = defaultValue, m_syntax = syntax, m_description = description });
    }

    protected virtual string[] UsageLines {
      get {
        return new string[0];
      }
    }

    protected virtual bool AdjustCmdLineOptions() {
      for(int i = 0; i < m_args.Length; i++) {
        string arg = m_args[i];
        // Only whole arguments match, so "-d5" or "--delay=5" are reported as unknown options
        // rather than split into name and value.
        CmdLineOption option = m_options.Find(o => arg == "-" + o.m_shortName || arg == "--" + o.m_longName);
        if(option == null) {
          Console.Error.WriteLine("unknown option: " + arg);
          return false;
        }
        if(option.m_hasValue) {
          // The pre-increment both steps onto the value and catches a value option given last,
          // e.g. args {"-d"}: i becomes 1, which equals Length, so the value is missing.
          if(++i == m_args.Length) {
            Console.Error.WriteLine("missing value: " + option.m_syntax);
            return false;
          }
          option.m_value = m_args[i];
        }
      }
      return true;
    }

    protected long GetOption(char shortName, long defaultValue) {
      CmdLineOption option = m_options.Find(o => o.m_shortName == shortName);
      // Because ?? binds tighter than ?:, a value from the arguments wins over the registered
      // default; the caller's defaultValue applies only when the option isn't registered or both
      // are null.
      string value = option == null ? null : option.m_value ?? option.m_defaultValue;
      long result;
      if(value == null) {
        return defaultValue;
      }
      if(!long.TryParse(value, out result)) {
        throw new FormatException("not a whole number: -" + shortName + " " + value);
      }
      return result;
    }

    protected abstract int Main();

    public int Enter(string[] args) {
      m_args = args;
      bool adjusted;
      try {
        adjusted = AdjustCmdLineOptions();
      } catch(FormatException e) {
        Console.Error.WriteLine(e.Message);
        adjusted = false;
      }
      if(adjusted) {
        return Main();
      }
      foreach(string line in UsageLines) {
        Console.WriteLine(line);
      }
      foreach(CmdLineOption option in m_options) {
        Console.WriteLine("  " + option.m_syntax + "\t" + option.m_description);
      }
      return 1;
    }
  }
}
