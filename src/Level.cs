/// <summary>
/// The user's level record; GameControl keeps one beside the story and endless records.
/// </summary>
public class Level
{
}
