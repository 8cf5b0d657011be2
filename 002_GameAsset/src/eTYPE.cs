/// <summary>
/// Knight jobs and equipment kinds as the shop's package preview reads them from the tables:
/// AssetEquipData._jobType (0 when the piece fits every job) against AssetKnightData._job, and
/// AssetEquipData._type (11 weapon, 12 armour, 14 ring).
/// </summary>
public static class eTYPE
{
	public const int JOB_NULL = 0;
	public const int JOB_KNIGHT = 1;
	public const int JOB_WARRIOR = 2;
	// The first job that only women take (Sorceress), the preview for female-only pieces.
	public const int JOB_SPIDER = 7;

	public enum EQUIP
	{
		eEQ_WEAPON = 11,
		eEQ_ARMOR = 12,
		eEQ_RING = 14,
	}
}
