/*
 * Builds the ability table from a fixed set of rows and answers one lookup over it.
 * RegistryDefaultData overrides the base helper's hook and sends each row through RegistData.
 * RegistData wraps the ten values in an AssetAbilityData and hands that record to the inherited
 * Add, keyed by ID, code and index. GetMaxValue later reads the inherited m_assetDataList, so it
 * can only find rows that registration has already put there. Rows are grouped by _type, usually
 * as a ladder of grades where _value and _point rise and one _max is shared by the whole type.
 */
namespace GameAsset
{
    /// <summary>
    /// Specializes the generic helper for AssetAbilityData. Storage (m_assetDataList) and Add come
    /// from the base class; this class supplies only the row data and a lookup by type.
    /// </summary>
    public class AssetAbilityData_Helper : AssetHelper<AssetAbilityData> 
    {
        public AssetAbilityData_Helper()
        { }

        /// <summary>
        /// Argument order matters: all ten values go positionally into the AssetAbilityData
        /// constructor, and only ID, _code and _index are passed on to Add as keys. The bool from
        /// Add is returned unchanged, but RegistryDefaultData discards it for every row.
        /// </summary>
        public bool RegistData(int ID, int _code, short _index, int _type, int _grade, string _name, int _value, float _lvupValue, int _point, float _max)
        { 
            AssetAbilityData data = new AssetAbilityData(ID, _code, _index, _type, _grade, _name, _value, _lvupValue, _point, _max); 

            return Add(ID, _code, _index, data); 
        }
        
        /// <summary>
        /// In every row registered here, ID equals _code. Within one _type every row carries the
        /// same _max, so GetMaxValue's result does not depend on which matching row it finds.
        /// </summary>
        public override void RegistryDefaultData()
        {
            // A typical ladder: type 10001 has grades 1–5 at index 0–4, with _value 2, 4, 6, 8,
            // 10, _lvupValue 0.1 to 0.5, _point 3, 5, 7, 9, 11, and _max 55 on each row.
            RegistData(91000101, 91000101, 0, 10001, 1, "nullify_damage", 2, 0.1f, 3, 55);
            RegistData(91000102, 91000102, 1, 10001, 2, "nullify_damage", 4, 0.2f, 5, 55);
            RegistData(91000103, 91000103, 2, 10001, 3, "nullify_damage", 6, 0.3f, 7, 55);
            RegistData(91000104, 91000104, 3, 10001, 4, "nullify_damage", 8, 0.4f, 9, 55);
            RegistData(91000105, 91000105, 4, 10001, 5, "nullify_damage", 10, 0.5f, 11, 55);
            RegistData(91000201, 91000201, 0, 10002, 1, "critical_rate", 3, 0.1f, 3, 65);
            RegistData(91000202, 91000202, 1, 10002, 2, "critical_rate", 6, 0.2f, 5, 65);
            RegistData(91000203, 91000203, 2, 10002, 3, "critical_rate", 9, 0.3f, 7, 65);
            RegistData(91000204, 91000204, 3, 10002, 4, "critical_rate", 12, 0.4f, 9, 65);
            RegistData(91000205, 91000205, 4, 10002, 5, "critical_rate", 15, 0.5f, 11, 65);
            RegistData(91000301, 91000301, 0, 10003, 1, "rage", 40, 2f, 3, 350);
            RegistData(91000302, 91000302, 1, 10003, 2, "rage", 50, 3f, 5, 350);
            RegistData(91000303, 91000303, 2, 10003, 3, "rage", 60, 4f, 7, 350);
            RegistData(91000304, 91000304, 3, 10003, 4, "rage", 70, 5f, 9, 350);
            RegistData(91000305, 91000305, 4, 10003, 5, "rage", 80, 6f, 11, 350);
            RegistData(91000401, 91000401, 0, 10004, 1, "critical_damage", 10, 1f, 3, 0);
            RegistData(91000402, 91000402, 1, 10004, 2, "critical_damage", 20, 2f, 5, 0);
            RegistData(91000403, 91000403, 2, 10004, 3, "critical_damage", 30, 3f, 7, 0);
            RegistData(91000404, 91000404, 3, 10004, 4, "critical_damage", 40, 4f, 9, 0);
            RegistData(91000405, 91000405, 4, 10004, 5, "critical_damage", 50, 5f, 11, 0);
            RegistData(91000501, 91000501, 0, 10005, 1, "absorb_hp", 4, 1f, 3, 0);
            RegistData(91000502, 91000502, 1, 10005, 2, "absorb_hp", 8, 1f, 5, 0);
            RegistData(91000503, 91000503, 2, 10005, 3, "absorb_hp", 12, 1f, 7, 0);
            RegistData(91000504, 91000504, 3, 10005, 4, "absorb_hp", 16, 1f, 9, 0);
            RegistData(91000505, 91000505, 4, 10005, 5, "absorb_hp", 20, 1f, 11, 0);
            // skill_boost raises _point in steps of 10 (10 to 50), while most ladders above step
            // by 2.
            RegistData(91000601, 91000601, 0, 10006, 1, "skill_boost", 10, 1f, 10, 250);
            RegistData(91000602, 91000602, 1, 10006, 2, "skill_boost", 15, 1.5f, 20, 250);
            RegistData(91000603, 91000603, 2, 10006, 3, "skill_boost", 20, 2f, 30, 250);
            RegistData(91000604, 91000604, 3, 10006, 4, "skill_boost", 25, 2.5f, 40, 250);
            RegistData(91000605, 91000605, 4, 10006, 5, "skill_boost", 30, 3f, 50, 250);
            RegistData(91000701, 91000701, 0, 10007, 1, "bullet_eraser", 2, 0.1f, 2, 30);
            RegistData(91000702, 91000702, 1, 10007, 2, "bullet_eraser", 4, 0.1f, 4, 30);
            RegistData(91000703, 91000703, 2, 10007, 3, "bullet_eraser", 6, 0.1f, 6, 30);
            RegistData(91000704, 91000704, 3, 10007, 4, "bullet_eraser", 8, 0.1f, 8, 30);
            RegistData(91000705, 91000705, 4, 10007, 5, "bullet_eraser", 10, 0.1f, 10, 30);
            RegistData(91000801, 91000801, 0, 10008, 1, "ultimate_boost", 5, 1f, 5, 0);
            RegistData(91000802, 91000802, 1, 10008, 2, "ultimate_boost", 20, 1.5f, 10, 0);
            RegistData(91000803, 91000803, 2, 10008, 3, "ultimate_boost", 35, 2f, 15, 0);
            RegistData(91000804, 91000804, 3, 10008, 4, "ultimate_boost", 50, 2.5f, 20, 0);
            RegistData(91000805, 91000805, 4, 10008, 5, "ultimate_boost", 65, 3f, 25, 0);
            // explode_guard keeps _lvupValue at 0 for grades 1–4; only the grade-5 row uses 1.
            RegistData(91000901, 91000901, 0, 10009, 1, "explode_guard", 10, 0f, 2, 60);
            RegistData(91000902, 91000902, 1, 10009, 2, "explode_guard", 15, 0f, 4, 60);
            RegistData(91000903, 91000903, 2, 10009, 3, "explode_guard", 20, 0f, 6, 60);
            RegistData(91000904, 91000904, 3, 10009, 4, "explode_guard", 25, 0f, 8, 60);
            RegistData(91000905, 91000905, 4, 10009, 5, "explode_guard", 30, 1f, 10, 60);
            RegistData(91001001, 91001001, 0, 10010, 1, "boss_killer", 5, 1f, 5, 250);
            RegistData(91001002, 91001002, 1, 10010, 2, "boss_killer", 15, 1.5f, 10, 250);
            RegistData(91001003, 91001003, 2, 10010, 3, "boss_killer", 20, 2f, 15, 250);
            RegistData(91001004, 91001004, 3, 10010, 4, "boss_killer", 25, 2.5f, 20, 250);
            RegistData(91001005, 91001005, 4, 10010, 5, "boss_killer", 30, 3f, 25, 250);
            RegistData(91001101, 91001101, 0, 10011, 1, "freeStyle", 10, 1f, 10, 0);
            RegistData(91001102, 91001102, 1, 10011, 2, "freeStyle", 20, 1f, 20, 0);
            RegistData(91001103, 91001103, 2, 10011, 3, "freeStyle", 30, 1f, 30, 0);
            RegistData(91001104, 91001104, 3, 10011, 4, "freeStyle", 40, 1f, 40, 0);
            RegistData(91001105, 91001105, 4, 10011, 5, "freeStyle", 50, 1f, 50, 0);
            RegistData(91001201, 91001201, 0, 10012, 1, "gold_boost", 10, 1f, 1, 200);
            RegistData(91001202, 91001202, 1, 10012, 2, "gold_boost", 15, 1f, 2, 200);
            RegistData(91001203, 91001203, 2, 10012, 3, "gold_boost", 20, 1f, 3, 200);
            RegistData(91001204, 91001204, 3, 10012, 4, "gold_boost", 30, 1f, 4, 200);
            RegistData(91001205, 91001205, 4, 10012, 5, "gold_boost", 35, 1f, 5, 200);
            // Type 10013 ladder. Its grade-5 row below is named absorb rather than magnetic and
            // jumps _value and _point to 7. It still carries type 10013, so a lookup by type
            // treats it as part of this ladder.
            RegistData(91001301, 91001301, 0, 10013, 1, "magnetic", 1, 0.2f, 1, 0);
            RegistData(91001302, 91001302, 1, 10013, 2, "magnetic", 2, 0.2f, 2, 0);
            RegistData(91001303, 91001303, 2, 10013, 3, "magnetic", 3, 0.2f, 3, 0);
            RegistData(91001304, 91001304, 3, 10013, 4, "magnetic", 4, 0.2f, 4, 0);
            RegistData(91001305, 91001305, 4, 10013, 5, "absorb", 7, 0.2f, 7, 0);
            // ultimate_rate is the longest ability ladder: ten grades at index 0–9, with _value 10
            // to 100 in steps of 10 and _point 2 to 20.
            RegistData(91001401, 91001401, 0, 10014, 1, "ultimate_rate", 10, 1f, 2, 200);
            RegistData(91001402, 91001402, 1, 10014, 2, "ultimate_rate", 20, 1f, 4, 200);
            RegistData(91001403, 91001403, 2, 10014, 3, "ultimate_rate", 30, 1f, 6, 200);
            RegistData(91001404, 91001404, 3, 10014, 4, "ultimate_rate", 40, 1f, 8, 200);
            RegistData(91001405, 91001405, 4, 10014, 5, "ultimate_rate", 50, 1f, 10, 200);
            RegistData(91001406, 91001406, 5, 10014, 6, "ultimate_rate", 60, 1f, 12, 200);
            RegistData(91001407, 91001407, 6, 10014, 7, "ultimate_rate", 70, 1f, 14, 200);
            RegistData(91001408, 91001408, 7, 10014, 8, "ultimate_rate", 80, 1f, 16, 200);
            RegistData(91001409, 91001409, 8, 10014, 9, "ultimate_rate", 90, 1f, 18, 200);
            RegistData(91001410, 91001410, 9, 10014, 10, "ultimate_rate", 100, 1f, 20, 200);
            RegistData(91001501, 91001501, 0, 10015, 1, "after_power", 20, 1f, 2, 200);
            RegistData(91001502, 91001502, 1, 10015, 2, "after_power", 40, 1f, 4, 200);
            RegistData(91001503, 91001503, 2, 10015, 3, "after_power", 60, 1f, 6, 200);
            RegistData(91001504, 91001504, 3, 10015, 4, "after_power", 80, 1f, 8, 200);
            RegistData(91001505, 91001505, 4, 10015, 5, "after_power", 100, 1f, 10, 200);
            RegistData(91001601, 91001601, 0, 10016, 1, "after_time", 2, 1f, 1, 0);
            RegistData(91001602, 91001602, 1, 10016, 2, "after_time", 4, 1f, 2, 0);
            RegistData(91001603, 91001603, 2, 10016, 3, "after_time", 6, 1f, 3, 0);
            RegistData(91001604, 91001604, 3, 10016, 4, "after_time", 8, 1f, 4, 0);
            RegistData(91001605, 91001605, 4, 10016, 5, "after_time", 10, 1f, 5, 0);
            // evade_heal departs from the usual index pattern: its index runs 1–5, equal to the
            // grade, instead of 0–4.
            RegistData(91001701, 91001701, 1, 10017, 1, "evade_heal", 12, 1f, 2, 0);
            RegistData(91001702, 91001702, 2, 10017, 2, "evade_heal", 24, 2f, 4, 0);
            RegistData(91001703, 91001703, 3, 10017, 3, "evade_heal", 36, 3f, 6, 0);
            RegistData(91001704, 91001704, 4, 10017, 4, "evade_heal", 48, 4f, 8, 0);
            RegistData(91001705, 91001705, 5, 10017, 5, "evade_heal", 60, 5f, 10, 0);
            // Single-row entries with no further grades: night_vision is registered at grade 0,
            // and weapon_master at grade 1.
            RegistData(91001801, 91001801, 0, 10018, 0, "night_vision", 30, 0f, 10, 0);
            RegistData(91002001, 91002001, 0, 10020, 1, "weapon_master", 15, 1f, 30, 0);
            
            // Types 20001–20003 carry _max 0 on every row. GetMaxValue therefore returns 0 for
            // them, the same value it returns for a type that has no rows.
            RegistData(92000101, 92000101, 0, 20001, 1, "attack_boost", 20, 1f, 0, 0);
            RegistData(92000102, 92000102, 1, 20001, 2, "attack_boost", 30, 2f, 0, 0);
            RegistData(92000103, 92000103, 2, 20001, 3, "attack_boost", 40, 3f, 0, 0);
            RegistData(92000104, 92000104, 3, 20001, 4, "attack_boost", 50, 4f, 0, 0);
            RegistData(92000105, 92000105, 4, 20001, 5, "attack_boost", 70, 5f, 0, 0);
            RegistData(92000106, 92000106, 5, 20001, 6, "attack_boost", 80, 6f, 0, 0);
            RegistData(92000107, 92000107, 6, 20001, 7, "attack_boost", 110, 7f, 0, 0);
            RegistData(92000108, 92000108, 7, 20001, 8, "attack_boost", 130, 8f, 0, 0);
            RegistData(92000109, 92000109, 8, 20001, 9, "attack_boost", 160, 9f, 0, 0);
            RegistData(92000110, 92000110, 9, 20001, 10, "attack_boost", 180, 10f, 0, 0);
            // These three attack_boost rows continue the index (10–12) but restart grade at 1,
            // with _value 30, 60, 90. Within type 20001, type plus grade does not single out a
            // row; the index does.
            RegistData(92000111, 92000111, 10, 20001, 1, "attack_boost", 30, 1f, 0, 0);
            RegistData(92000112, 92000112, 11, 20001, 2, "attack_boost", 60, 2f, 0, 0);
            RegistData(92000113, 92000113, 12, 20001, 3, "attack_boost", 90, 3f, 0, 0);

            RegistData(92000201, 92000201, 0, 20002, 1, "defence_boost", 10, 1f, 5, 0);
            RegistData(92000202, 92000202, 1, 20002, 2, "defence_boost", 20, 2f, 10, 0);
            RegistData(92000203, 92000203, 2, 20002, 3, "defence_boost", 30, 3f, 15, 0);
            RegistData(92000204, 92000204, 3, 20002, 4, "defence_boost", 40, 4f, 20, 0);
            RegistData(92000205, 92000205, 4, 20002, 5, "defence_boost", 50, 5f, 25, 0);
            RegistData(92000206, 92000206, 5, 20002, 6, "defence_boost", 60, 6f, 30, 0);
            RegistData(92000207, 92000207, 6, 20002, 7, "defence_boost", 70, 7f, 35, 0);
            RegistData(92000208, 92000208, 7, 20002, 8, "defence_boost", 80, 8f, 40, 0);
            RegistData(92000209, 92000209, 8, 20002, 9, "defence_boost", 90, 9f, 45, 0);
            RegistData(92000210, 92000210, 9, 20002, 10, "defence_boost", 100, 10f, 50, 0);

            RegistData(92000301, 92000301, 0, 20003, 1, "hp_boost", 50, 1f, 3, 0);
            RegistData(92000302, 92000302, 1, 20003, 2, "hp_boost", 100, 2f, 5, 0);
            RegistData(92000303, 92000303, 2, 20003, 3, "hp_boost", 150, 3f, 7, 0);
            RegistData(92000304, 92000304, 3, 20003, 4, "hp_boost", 200, 4f, 9, 0);
            RegistData(92000305, 92000305, 4, 20003, 5, "hp_boost", 250, 5f, 11, 0);
            RegistData(92000306, 92000306, 5, 20003, 6, "hp_boost", 300, 6f, 13, 0);
            RegistData(92000307, 92000307, 6, 20003, 7, "hp_boost", 350, 7f, 15, 0);
            RegistData(92000308, 92000308, 7, 20003, 8, "hp_boost", 400, 8f, 17, 0);
            RegistData(92000309, 92000309, 8, 20003, 9, "hp_boost", 450, 9f, 19, 0);
            RegistData(92000310, 92000310, 9, 20003, 10, "hp_boost", 500, 10f, 21, 0);

            // Types 30001–30013 each get one grade-1 row with _max 0. Several of them set
            // _lvupValue to 0.
            RegistData(93000101, 93000101, 0, 30001, 1, "creat_shield", 2, 0.1f, 3, 0);
            RegistData(93000201, 93000201, 0, 30002, 1, "freeze", 100, 0f, 1, 0);
            RegistData(93000301, 93000301, 0, 30003, 1, "stream", 1, 1f, 5, 0);
            RegistData(93000401, 93000401, 0, 30004, 1, "evade_ego", 1, 1f, 5, 0);
            RegistData(93000501, 93000501, 0, 30005, 1, "lockOn", 8, 0.1f, 3, 0);
            RegistData(93000601, 93000601, 0, 30006, 1, "hit_lightning", 1, 0f, 3, 0);
            RegistData(93000701, 93000701, 0, 30007, 1, "item_use", 20, 0f, 1, 0);
            RegistData(93000801, 93000801, 0, 30008, 1, "revenge", 1, 0f, 2, 0);
            RegistData(93000901, 93000901, 0, 30009, 1, "dash", 3, 0.1f, 5, 0);
            RegistData(93001001, 93001001, 0, 30010, 1, "dead_rage", 100, 1f, 10, 0);
            RegistData(93001101, 93001101, 0, 30011, 1, "party_heal", 10, 1f, 5, 0);
            RegistData(93001201, 93001201, 0, 30012, 1, "fire_pillar", 2, 0.1f, 1, 0);
            RegistData(93001301, 93001301, 0, 30013, 1, "pet_master", 1, 0.1f, 5, 0);

            // Types 50001–50004 each have five grades with identical numbers: _value 100–500,
            // _lvupValue 2–10, _point 10–50. The index restarts at 0 for each type, while the IDs
            // keep counting up across the types.
            RegistData(95000101, 95000101, 0, 50001, 1, "pet_attack_boost_melee", 100, 2f, 10, 0);
            RegistData(95000102, 95000102, 1, 50001, 2, "pet_attack_boost_melee", 200, 4f, 20, 0);
            RegistData(95000103, 95000103, 2, 50001, 3, "pet_attack_boost_melee", 300, 6f, 30, 0);
            RegistData(95000104, 95000104, 3, 50001, 4, "pet_attack_boost_melee", 400, 8f, 40, 0);
            RegistData(95000105, 95000105, 4, 50001, 5, "pet_attack_boost_melee", 500, 10f, 50, 0);
            RegistData(95000106, 95000106, 0, 50002, 1, "pet_attack_boost_range", 100, 2f, 10, 0);
            RegistData(95000107, 95000107, 1, 50002, 2, "pet_attack_boost_range", 200, 4f, 20, 0);
            RegistData(95000108, 95000108, 2, 50002, 3, "pet_attack_boost_range", 300, 6f, 30, 0);
            RegistData(95000109, 95000109, 3, 50002, 4, "pet_attack_boost_range", 400, 8f, 40, 0);
            RegistData(95000110, 95000110, 4, 50002, 5, "pet_attack_boost_range", 500, 10f, 50, 0);
            RegistData(95000111, 95000111, 0, 50003, 1, "pet_attack_boost_gun", 100, 2f, 10, 0);
            RegistData(95000112, 95000112, 1, 50003, 2, "pet_attack_boost_gun", 200, 4f, 20, 0);
            RegistData(95000113, 95000113, 2, 50003, 3, "pet_attack_boost_gun", 300, 6f, 30, 0);
            RegistData(95000114, 95000114, 3, 50003, 4, "pet_attack_boost_gun", 400, 8f, 40, 0);
            RegistData(95000115, 95000115, 4, 50003, 5, "pet_attack_boost_gun", 500, 10f, 50, 0);
            RegistData(95000116, 95000116, 0, 50004, 1, "pet_attack_boost_magic", 100, 2f, 10, 0);
            RegistData(95000117, 95000117, 1, 50004, 2, "pet_attack_boost_magic", 200, 4f, 20, 0);
            RegistData(95000118, 95000118, 2, 50004, 3, "pet_attack_boost_magic", 300, 6f, 30, 0);
            RegistData(95000119, 95000119, 3, 50004, 4, "pet_attack_boost_magic", 400, 8f, 40, 0);
            RegistData(95000120, 95000120, 4, 50004, 5, "pet_attack_boost_magic", 500, 10f, 50, 0);
            // pet_attackRate_boost is the only pet type with a non-zero _max (4). Its _value and
            // _lvupValue alternate rather than rising steadily: grade 2 has 1 and 0.1, while grade
            // 3 has 2 and 0.05.
            RegistData(95000121, 95000121, 0, 50010, 1, "pet_attackRate_boost", 1, 0.05f, 5, 4);
            RegistData(95000122, 95000122, 1, 50010, 2, "pet_attackRate_boost", 1, 0.1f, 10, 4);
            RegistData(95000123, 95000123, 2, 50010, 3, "pet_attackRate_boost", 2, 0.05f, 15, 4);
            RegistData(95000124, 95000124, 3, 50010, 4, "pet_attackRate_boost", 2, 0.1f, 20, 4);
            RegistData(95000125, 95000125, 4, 50010, 5, "pet_attackRate_boost", 3, 0.1f, 25, 4);

            // Types 60001–60005 are single grade-1 rows, each with _point 10 and _max 0.
            RegistData(96000101, 96000101, 0, 60001, 1, "additional_attack", 55, 5f, 10, 0);
            RegistData(96000201, 96000201, 0, 60002, 1, "skill_coolTime", 1, 0.1f, 10, 0);
            RegistData(96000301, 96000301, 0, 60003, 1, "additional_hp", 220, 20f, 10, 0);
            RegistData(96000401, 96000401, 0, 60004, 1, "additional_attackRate", 1, 0.1f, 10, 0);
            RegistData(96000501, 96000501, 0, 60005, 1, "mirroring", 5, 1f, 10, 0);

            // This row reuses type 20003 and the name hp_boost under a separate ID, with
            // _lvupValue, _point and _max all 0. The int 0 passed for the float _lvupValue
            // converts implicitly. Its _max matches the other 20003 rows, so GetMaxValue(20003)
            // still yields 0.
            RegistData(97000101, 97000101, 0, 20003, 1, "hp_boost", 30, 0, 0, 0);
        }

        /// <summary>
        /// Returns, as a float, the _max of a row whose _type equals the argument. For example,
        /// GetMaxValue(10003) finds a rage row and returns 350. GetMaxValue(10004) returns 0
        /// because critical_damage rows store 0. A type with no rows also gives 0, so a caller
        /// cannot tell these two cases apart from the result.
        /// </summary>
        public float GetMaxValue(int _type)
        {
            // The predicate compares only _type and ignores grade and index. That is sufficient
            // here because every row of a type shares one _max.
            AssetAbilityData data = m_assetDataList.Find(delegate(AssetAbilityData item) { return (item._type == _type); });

            if (data != null)
                return data._max;

            // Reached when no row has the requested type.
            return 0;
        }
    }
}
