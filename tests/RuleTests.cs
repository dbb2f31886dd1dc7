/*
 * Checks GameScoreList's beat percentage: a zero score gives 0, other scores are clamped between 5
 * and 98, and 250 of 500 gives 54.
 */
using Xunit;

/// <summary>The rules the games and screens rest on.</summary>
public class RuleTests
{
	[Fact]
	public void BeatValueIsZeroForNoScoreAndClampedBetween5And98()
	{
		Assert.Equal(0, GameScoreList.GetBeatValue(0, 500));
		Assert.Equal(5, GameScoreList.GetBeatValue(1, 500));
		Assert.Equal(54, GameScoreList.GetBeatValue(250, 500));
		Assert.Equal(98, GameScoreList.GetBeatValue(500, 500));
		Assert.Equal("98%", GameScoreList.GetBeatString(10, 0));
	}
}
