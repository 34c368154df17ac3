/*
 * Tests two data types that need no boot. Rank rows sort by fans, most first, through their own
 * CompareTo. The dance audio lookup turns animation names into player or board clip paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using Xunit;

public class RulesTests
{
    [Fact]
    public void LeaderboardSortsMostFansFirstAndRefusesOtherTypes()
    {
        var list = new List<GameRankItemData>
        {
            new GameRankItemData { name = "a", fans = 10 },
            new GameRankItemData { name = "b", fans = 300 },
            new GameRankItemData { name = "c", fans = 45 },
        };
        // List.Sort uses GameRankItemData.CompareTo. For example 300, 45, 10 gives b, c, a. Equal
        // fans compare as 0 whatever the name, and an argument that is not a rank row throws.
        list.Sort();
        Assert.Equal(new[] { "b", "c", "a" }, list.Select(r => r.name));
        Assert.Equal(0, list[0].CompareTo(new GameRankItemData { fans = 300 }));
        Assert.ThrowsAny<Exception>(() => list[0].CompareTo("not a rank row"));
    }

    [Fact]
    public void DanceSoundLookupGivesPlayerAndBoardClips()
    {
        var audio = new DanceAudioData();
        Assert.Equal("player@arena_step04", audio.GetAudioNameByAnimState("arena_step04"));
        Assert.Equal("dance/player@arena_step04", audio.GetAudioNameByAnimClip("arena_step04"));
        Assert.Equal("dance/player@step_sfx", audio.GetSkateAudioNameByAnimClip("arena_step03"));
        // arena_run0 is a board-only key.
        Assert.Equal("dance/skateboard_wheel_rolling", audio.GetSkateAudioNameByAnimClip("arena_run0"));
        // A board-only key gives an empty string from the player lookup. An unknown key also gives
        // an empty string, not null.
        Assert.Equal("", audio.GetAudioNameByAnimClip("arena_run0"));
        Assert.Equal("", audio.GetSkateAudioNameByAnimClip("unknown"));
    }
}
