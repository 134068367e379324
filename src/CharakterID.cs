/// <summary>
/// One value a hero; it names the hero's save files and indexes its move highlighter.
/// </summary>
public enum CharakterID { Knight, Ranger, Mage }
