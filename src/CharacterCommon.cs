/// <summary>
/// What the characters share; an emotion goes with a character's narration.
/// </summary>
public class CharacterCommon
{
    public enum Emotion { neutral }
}
