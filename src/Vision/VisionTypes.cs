namespace Vision {
  public enum ContourClass {
    Circle,
    Square,
    Triangle
  }

  public enum ContourInteraction {
    Hit,
    Miss
  }

  public enum Medal {
    None,
    Bronze,
    Silver,
    Gold
  }

  /// <summary>
  /// MAX follows the real object types and is left out of the spawn log's value mapping.
  /// </summary>
  public enum ObjectType {
    Target,
    Distractor,
    MAX
  }
}
