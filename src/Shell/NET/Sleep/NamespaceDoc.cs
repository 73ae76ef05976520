namespace Shell.NET.Sleep {
  /// <summary>
  /// This is the root sleep.
  /// </summary>
  class NamespaceDoc {

  }
}
