/// <summary>
/// A level button's difficulty; only stored.
/// </summary>
public enum difficulty { Easy, Normal, Hard }
