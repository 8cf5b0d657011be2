/*
 * Seeds the tutorial step table. RegistryDefaultData calls RegistData once per step, and
 * RegistData wraps the twelve values in an AssetTutorial and passes it to the inherited Add with
 * its ID, code and _index. Steps are registered in ascending _index order.
 */
namespace GameAsset
{
	public class AssetTutorial_Helper : AssetHelper<AssetTutorial>
	{

        public AssetTutorial_Helper()
        {
            
        }
        
        public bool RegistData(int ID, int _code, int _index, int _con_stageNum, int _action, int _con_guildLv, int _text, int _uiIndex, int _isStage, int _con_chaCount, int _buildId, string _etc)
        {
            // In the rows below, _etc holds either a name such as "tutosub17" or string.Empty,
            // never null; the other fields are plain ints copied as given.
            AssetTutorial _instance = new AssetTutorial(ID, _code, _index, _con_stageNum, _action, _con_guildLv, _text, _uiIndex, _isStage, _con_chaCount, _buildId, _etc);

            return base.Add(ID, _code, _index, _instance);
        }

        /// <summary>
        /// _index runs 0 to 27 with IDs 630000001 to 630000028, and _con_guildLv never decreases
        /// along that run, going from 1 to 19. Steps 26 and 27 use _action 0 and _text -1, while
        /// the earlier steps use _action 1. The last row stands apart from the run, with ID
        /// 630000999, _index 999, _con_guildLv 999, _action 0 and _text -1.
        /// </summary>
        public override void RegistryDefaultData()
        {
            	//630000001
				RegistData(630000001, 630000001, 0, 0, 1, 1, 0, 0, 1, 0, 0, "tutosub17");

				//630000002
				RegistData(630000002, 630000002, 1, 0, 1, 1, 0, 101, 0, 2, 0, string.Empty);

				//630000003
				RegistData(630000003, 630000003, 2, 0, 1, 1, 1, 1, 0, 0, 0, string.Empty);

				//630000004
				RegistData(630000004, 630000004, 3, 0, 1, 1, 0, 0, 1, 0, 0, "tutosub13");

				//630000005
				RegistData(630000005, 630000005, 4, 1, 1, 1, 3, 10, 0, 0, 0, "tutosub1");

				//630000006
				RegistData(630000006, 630000006, 5, 0, 1, 2, 4, 0, 0, 0, 11, string.Empty);

				//630000007
				RegistData(630000007, 630000007, 6, 0, 1, 2, 5, 10, 0, 0, 0, "tutosub2");

				//630000008
				RegistData(630000008, 630000008, 7, 0, 1, 3, 6, 0, 0, 0, 8, "tutosub3");

				//630000009
				RegistData(630000009, 630000009, 8, 0, 1, 4, 7, 0, 0, 0, 1, string.Empty);

				//630000010
				RegistData(630000010, 630000010, 9, 0, 1, 4, 8, 10, 0, 0, 0, "tutosub4");

				//630000011
				RegistData(630000011, 630000011, 10, 0, 1, 5, 9, 3, 0, 0, 0, string.Empty);

				//630000012
				RegistData(630000012, 630000012, 11, 0, 1, 6, 10, 0, 0, 0, 6, string.Empty);

				//630000013
				RegistData(630000013, 630000013, 12, 0, 1, 6, 11, 10, 0, 0, 0, "tutosub6");

				//630000014
				RegistData(630000014, 630000014, 13, 0, 1, 7, 12, 0, 0, 0, 2, "tutosub5");

				//630000015
				RegistData(630000015, 630000015, 14, 0, 1, 8, 13, 0, 0, 0, 3, string.Empty);

				//630000016
				RegistData(630000016, 630000016, 15, 0, 1, 9, 14, 0, 0, 0, 4, "tutosub18");

				//630000017
				RegistData(630000017, 630000017, 16, 0, 1, 10, 15, 2, 0, 0, 0, string.Empty);

				//630000018
				RegistData(630000018, 630000018, 17, 0, 1, 11, 16, 0, 0, 0, 5, string.Empty);

				//630000019
				RegistData(630000019, 630000019, 18, 0, 1, 11, 17, 10, 0, 0, 0, "tutosub8");

				//630000020
				RegistData(630000020, 630000020, 19, 0, 1, 12, 18, 102, 0, 0, 14, "tutosub7");

				//630000021
				RegistData(630000021, 630000021, 20, 0, 1, 13, 19, 103, 0, 0, 15, "tutosub10");

				//630000022
				RegistData(630000022, 630000022, 21, 0, 1, 14, 20, 0, 0, 0, 9, string.Empty);

				//630000023
				RegistData(630000023, 630000023, 22, 0, 1, 14, 21, 0, 0, 0, 0, "tutosub9");

				//630000024
				RegistData(630000024, 630000024, 23, 0, 1, 15, 22, 0, 0, 0, 10, string.Empty);

				//630000025
				RegistData(630000025, 630000025, 24, 0, 1, 16, 23, 0, 0, 0, 7, string.Empty);

				//630000026
				RegistData(630000026, 630000026, 25, 0, 1, 17, 24, 4, 0, 0, 13, "tutosub11");

				//630000027
				RegistData(630000027, 630000027, 26, 0, 0, 18, -1, 0, 0, 0, 0, string.Empty);

				//630000028
				RegistData(630000028, 630000028, 27, 0, 0, 19, -1, 0, 0, 0, 0, string.Empty);

			//630000999	
				RegistData(630000999, 630000999, 999, 0, 0, 999, -1, 0, 0, 0, 0, string.Empty);
        }

	}

}
