/// <summary>
/// Contract for anything exposing a readable and writable float total health.
/// </summary>
public interface ICharacter
{
	float TotalHealth
	{
		get;
		set;
	}
}
