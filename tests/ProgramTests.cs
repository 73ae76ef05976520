/*
 * Tests run two programs with Console.Out redirected and check their exit codes, captured output
 * and how long they took. NasControl is loaded by assembly name and called through its entry
 * point. Sleep is created as a CmdLineApp and run through Enter.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using LR.App;
using Xunit;

// One class, so that the tests that swap Console.Out run one at a time.
public class ProgramTests {
  /// <summary>
  /// Setting output inside finally assigns the out parameter on every exit path, and it keeps
  /// whatever was written before an exception.
  /// </summary>
  static int Run(Func<int> main, out string output) {
    StringWriter writer = new StringWriter();
    TextWriter console = Console.Out;
    Console.SetOut(writer);
    try {
      return main();
    } finally {
      Console.SetOut(console);
      output = writer.ToString();
    }
  }

  static int NasControl(string[] args, out string output) {
    // The string array is wrapped in an object array because the entry point takes it as its
    // single parameter.
    MethodInfo main = Assembly.Load("NasControl").EntryPoint;
    return Run(() => (int) main.Invoke(null, new object[] {args}), out output);
  }

  static int Sleep(string[] args, out string output) {
    // Passing true lets Activator use a non-public parameterless constructor.
    CmdLineApp app = (CmdLineApp) Activator.CreateInstance(typeof(Shell.NET.Sleep.App), true);
    return Run(() => app.Enter(args), out output);
  }

  [Theory]
  [InlineData("300")]
  [InlineData("00:00:00.3")]
  public void NasControlSleepsMillisecondsOrTimeSpan(string arg) {
    Stopwatch watch = Stopwatch.StartNew();
    Assert.Equal(0, NasControl(new[] {arg}, out string output));
    // Only a lower bound is checked, because sleeping can overshoot; "300" and "00:00:00.3" both
    // mean 0.3 seconds.
    Assert.True(watch.ElapsedMilliseconds >= 300);
    Assert.Equal("", output);
  }

  [Fact]
  public void NasControlShowsHelp() {
    Assert.Equal(0, NasControl(new[] {"-?"}, out string output));
    Assert.Contains("Valid arguments:", output);
  }

  [Fact]
  public void NasControlRefusesWrongArguments() {
    foreach(string[] args in new[] {new string[0], new[] {"abc"}}) {
      Assert.Equal(1, NasControl(args, out string output));
      Assert.Contains("Valid arguments:", output);
    }
  }

  [Fact]
  public void SleepSleepsSeconds() {
    foreach(string option in new[] {"-d", "--delay"}) {
      Stopwatch watch = Stopwatch.StartNew();
      Assert.Equal(0, Sleep(new[] {option, "1"}, out _));
      Assert.True(watch.ElapsedMilliseconds >= 1000);
    }
  }

  [Fact]
  public void SleepRefusesWrongArguments() {
    // These cases are an unknown option, a value option with nothing after it, and a value that
    // isn't a whole number.
    foreach(string[] args in new[] {new[] {"-x"}, new[] {"-d"}, new[] {"-d", "abc"}}) {
      Assert.Equal(1, Sleep(args, out string output));
      Assert.StartsWith("usage: Sleep [options]", output);
    }
  }
}
