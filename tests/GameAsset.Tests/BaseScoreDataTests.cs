/*
 * Checks that a BaseScoreData written with ToJson and read back through LitJson's JsonMapper keeps
 * all four values, compared through ToString.
 */
using TalvoLio;
using Xunit;

public class BaseScoreDataTests
{
	[Fact]
	public void ItsJsonReadsBackIntoTheSameRecord()
	{
		var stored = new BaseScoreData(12, 3400, 3, 7);

		BaseScoreData read = LitJson.JsonMapper.ToObject<BaseScoreData>(stored.ToJson());
		Assert.Equal(stored.ToString(), read.ToString());
		Assert.Equal("stageId:12,score:3400,starCount:3,clearCount:7", read.ToString());
	}
}
