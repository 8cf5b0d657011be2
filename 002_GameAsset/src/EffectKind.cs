/// <summary>
/// Index of a stage effect for EffectManager.EffectOn, which plays the prefab "Effect/ef_&lt;n&gt;".
/// </summary>
public enum EffectKind
{
	explode_1 = 1,
	explode_2 = 2,
	shieldDef = 3,
	landing = 4,
}
