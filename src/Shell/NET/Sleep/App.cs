/*
 * Registers a -d option for the delay, reads it once the base class has processed the arguments,
 * then sleeps that many seconds and returns 0 as the exit code.
 */
using System;
using System.Threading;
using LR.App;

namespace Shell.NET.Sleep {
  public class App : CmdLineApp {
    [STAThread]
    static void Main(string[] args) {
      CmdLineApp app = new App();
      Environment.Exit(app.Enter(args));
    }

    int m_optDelay = 42;

    protected App() {
      AddCmdLineOption("delay", 'd', true, false, "42", "-d delay",
        "delay in seconds to suspend execution.");
    }

    protected override string[] UsageLines {
      get {
       return new string[] {"usage: Sleep [options]"};
      }
    }

    protected override bool AdjustCmdLineOptions() {
      if(!base.AdjustCmdLineOptions()) {
        return false;
      }
      // The option comes back as a long and is narrowed to int, with 42L as the fallback.
      long delay = GetOption('d', 42L);
      if(delay < 0 || delay > int.MaxValue / 1000) {
        return false;
      }
      m_optDelay = (int) delay;
      return true;
    }

    protected override int Main() {
      // Converts seconds to milliseconds, so -d 5 sleeps 5000 ms.
      Thread.Sleep(1000*m_optDelay);
      return 0;
    }
  }
}
