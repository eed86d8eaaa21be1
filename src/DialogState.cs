/// <summary>
/// Names five dialog states, numbered from zero in declaration order, Buy first.
/// </summary>
public enum DialogState
{
    Buy,
    Confirm,
    Equip,
    Watch,
    BACK_TO_HOME
}
