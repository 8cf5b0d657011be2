/// <summary>
/// How a registered UI appears: scaled in, moved in, or simply switched on.
/// </summary>
public enum eTwinUI_Type
{
	Scale = 0,
	Position,
	Active,
}
