/*
 * Checks the shipped stage, block and achievement masters, the block courses
 * StageMaster.GenerateSequence builds from a seed, and the totals a Result derives for each
 * mission type. The tests read the masters directly and start no scene.
 */
using System.Linq;
using Runner.Models;
using Xunit;

namespace Game.Tests
{
	// J14: the shipped masters, course generation and the score rules.
	public class MasterDataTests
	{
		/// <summary>
		/// Reduces a generated course to its block ids, so a whole course can be compared with one
		/// equality assert.
		/// </summary>
		static string[] Ids(StageMaster stage, int seed)
		{
			return stage.GenerateSequence(seed).Select(b => b.id).ToArray();
		}

		[Fact]
		public void ShippedMastersLoadWithTheirRankingBoards()
		{
			// Ordering by rankingId gives a fixed order whatever order GetAll returns, so the
			// third entry is the boss stage.
			var stages = StageMaster.GetAll().OrderBy(s => s.rankingId).ToArray();
			Assert.Equal(new[] { "SPEED_ROAD", "TRICK_ROAD", "BATTLE_ROAD" }, stages.Select(s => s.name).ToArray());
			Assert.Equal(StageMaster.MissionType.Boss, stages[2].missionType);
			Assert.True(BlockMaster.Get("Start001Volume0").isStart);
			Assert.Equal(4, AchievementMaster.GetAll().Count());

			// A block row written and read back on a phone that writes decimals with a comma.
			var culture = System.Globalization.CultureInfo.CurrentCulture;
			// de-DE writes 20.25 as "20,25". Because the row is then split on commas, a
			// culture-dependent float would break into extra fields and shift length and group.
			// The finally block restores the culture for the other tests.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				string row = ((ICSVSerializable)new BlockMaster("B", "Road001Volume0", 1.5f, 20.25f, false, true, false, 2)).SerializeToCSV();
				var back = new BlockMaster();
				((ICSVDeserializable)back).DeserializeFromCSV(row.Split(','));
				Assert.Equal(20.25f, back.length);
				Assert.Equal(2, back.group);
			}
			finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		}

		[Fact]
		public void FixedStageGivesItsListedBlocksBetweenStartAndGoal()
		{
			Assert.Equal(new[] { "Start001Volume0", "Road001Volume0", "Jump001Volume0", "Road002Volume0", "Goal001Volume0" },
				Ids(StageMaster.Get("SPEED_ROAD"), 7));
		}

		[Fact]
		public void RandomStageRepeatsForASeedAndDrawsOnlyBodyBlocks()
		{
			var stage = StageMaster.Get("TRICK_ROAD");
			var ids = Ids(stage, 42);
			Assert.Equal(ids, Ids(stage, 42));
			Assert.Equal("Start001Volume0", ids.First());
			Assert.Equal("Goal001Volume0", ids.Last());
			var body = ids.Skip(1).Take(ids.Length - 2).Select(BlockMaster.Get).ToArray();
			Assert.DoesNotContain(body, b => b.isStart || b.isGoal || b.isBoss);
			// Blocks are drawn until the stage length is reached: the full body reaches it and the
			// body without its last block falls short, so only the last draw crosses the line.
			Assert.True(body.Sum(b => b.length) >= stage.length);
			Assert.True(body.Take(body.Length - 1).Sum(b => b.length) < stage.length);
		}

		[Fact]
		public void GeneratorStageStartsOnTheBossBlockAndFillsEachGenerator()
		{
			var ids = Ids(StageMaster.Get("BATTLE_ROAD"), 3);
			Assert.Equal("BossStartVolume0", ids.First());
			Assert.Equal("Goal001Volume0", ids.Last());
			// two blocks of group 0, then group 1 blocks until 60 is passed
			Assert.All(ids.Skip(1).Take(2), id => Assert.Equal(0, BlockMaster.Get(id).group));
			var rest = ids.Skip(3).Take(ids.Length - 4).Select(BlockMaster.Get).ToArray();
			Assert.All(rest, b => Assert.Equal(1, b.group));
			Assert.True(rest.Sum(b => b.length) > 60);
		}

		[Fact]
		public void ResultTotalsFollowTheMissionType()
		{
			var time = new Result { stage = StageMaster.Get("SPEED_ROAD"), time = 30.5f, trickScore = 200, coins = 10 };
			// The expected sum spells out the parts: a time of 30.5 counts as 3050, the 200 trick
			// points count as they are, and 10 coins count as 50.
			Assert.Equal(3050 + 200 + 50, time.totalScore);
			var boss = new Result { stage = StageMaster.Get("BATTLE_ROAD"), time = 10, trickScore = 0, coins = 0 };
			Assert.Equal(3000, boss.totalScore);
			var trick = new Result { stage = StageMaster.Get("TRICK_ROAD"), time = 10, trickScore = 450, coins = 0 };
			Assert.Equal(500, trick.totalScore);
			// The same result stops counting as cleared once dead is set.
			Assert.True(trick.cleared);
			trick.dead = true;
			Assert.False(trick.cleared);
		}
	}
}
