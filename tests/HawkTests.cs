/*
 * Checks the Hawk Sample scene and how it is reached from the main menu, by running scripted
 * sessions through Player and asserting on the printed shows. A script starts at the main menu, or
 * directly in the scene when Hawk is passed. Each show index follows the order of the show
 * commands, and the wait steps before it fix how much game time has passed. Assertions find
 * objects by line name and read their fields.
 */
using Xunit;
using static Player;

public class HawkTests
{
    const string Hawk = "Hawk Sample";

    /// <summary>
    /// Takes the x of the Background offset: "(0.10, 0.00)" loses its '(' and is split on ',' to
    /// give 0.10.
    /// </summary>
    static float OffsetX(string show) => Number(Value(Line(show, "Background"), "offset").Trim('(').Split(',')[0]);

    [Fact]
    public void StartLoadsTheGameWithGameplayMusic()
    {
        var show = Shows(Play("click Start\nwait 0.1\nshow\n")).Single();
        Assert.StartsWith(Hawk, show);
        Assert.Equal("gameplayMusic", Value(Line(show, "AudioManager"), "audio"));
    }

    [Fact]
    public void OneAudioManagerFollowsTheScenesAndKeepsTheVolumes()
    {
        var shows = Shows(Play("slide MainVolume 0.5\nslide MusicVolume 0.4\nclick Start\nwait 0.1\nshow\nkey escape\nclick Exit\nwait 0.1\nshow\n"));
        Assert.StartsWith(Hawk, shows[0]);
        Assert.Single(Lines(shows[0], "AudioManager"));
        // The expected 0.20 equals the 0.5 main volume times the 0.4 music volume set before
        // Start.
        Assert.Equal("0.20", Value(Line(shows[0], "AudioManager"), "volume"));
        Assert.StartsWith("Main Menu", shows[1]);
        Assert.Single(Lines(shows[1], "AudioManager"));
        Assert.Equal("mainMenuMusic", Value(Line(shows[1], "AudioManager"), "audio"));
        Assert.Equal("0.40", Value(Line(shows[1], "MusicVolume"), "slider"));
        Assert.Equal("0.50", Value(Line(shows[1], "MainVolume"), "slider"));
    }

    [Fact]
    public void SqueezeLiftsTheHawkAndScoresOncePerReset()
    {
        // All within the first second, before the first coin comes down to the hawk.
        var shows = Shows(Play("trigger 0.8\nwait 0.1\nshow\ntrigger 0.4\nwait 0.1\nshow\n" +
            "trigger 0.9\nwait 0.1\ntrigger 0\nwait 0.1\nshow\ntrigger 0.6\nwait 0.1\ntrigger 0\nwait 0.1\nshow\n" +
            "trigger 0.85\nwait 0.1\ntrigger 0\nwait 0.1\nshow\n", Hawk));
        // At 0.1 s a 0.8 squeeze puts the hawk at y 1 with the goal met and no score yet; once the
        // trigger drops to 0.4, the hawk is at y -1 and the score is 1.
        Assert.Equal(1f, Position(Line(shows[0], "Hawk"))[1], 0.01);
        Assert.Equal("met", Value(Line(shows[0], "Goal"), "material"));
        Assert.Equal("\"Score: 0\"", Value(Line(shows[0], "Score"), "text"));
        Assert.Equal(-1f, Position(Line(shows[1], "Hawk"))[1], 0.01);
        Assert.Equal("\"Score: 1\"", Value(Line(shows[1], "Score"), "text"));
        // The 0.9 squeeze came before the trigger was back under 0.3, and 0.6 is too weak.
        Assert.Equal("\"Score: 1\"", Value(Line(shows[2], "Score"), "text"));
        // shows[3] follows a 0.6 squeeze and release, and the goal reads notMet; the 0.85 squeeze
        // before shows[4] lifts the score to 2.
        Assert.Equal("\"Score: 1\"", Value(Line(shows[3], "Score"), "text"));
        Assert.Equal("notMet", Value(Line(shows[3], "Goal"), "material"));
        Assert.Equal("\"Score: 2\"", Value(Line(shows[4], "Score"), "text"));

        // A fresh run left alone for a second keeps the hawk at (0, -3, 5) and the score at 0.
        var idle = Shows(Play("wait 1\nshow\n", Hawk)).Single();
        Assert.Equal([0f, -3f, 5f], Position(Line(idle, "Hawk")));
        Assert.Equal("\"Score: 0\"", Value(Line(idle, "Score"), "text"));
    }

    [Fact]
    public void CoinsFallAreCollectedOrVanishAndComeEveryTwentySeconds()
    {
        var caught = Shows(Play("trigger 0.75\nwait 3\nshow\n", Hawk)).Single();
        Assert.Equal("\"Score: 5\"", Value(Line(caught, "Score"), "text"));
        Assert.Null(Line(caught, "Coin(Clone)"));
        var audio = Line(caught, "AudioManager");
        // Index 1 is the second audio= entry on the AudioManager line, and its pitch must fall
        // between 0.8 and 1.2.
        Assert.Equal("coinSound", Values(audio, "audio")[1]);
        Assert.InRange(Number(Values(audio, "pitch")[1]), 0.8f, 1.2f);

        // With no squeeze the shows fall at 5, 11 and 21 seconds: a coin at x 0 just above y 0.7,
        // then no coin, then a coin again with the score still 0.
        var shows = Shows(Play("wait 5\nshow\nwait 6\nshow\nwait 10\nshow\n", Hawk));
        var coin = Position(Line(shows[0], "Coin(Clone)"));
        Assert.Equal(0f, coin[0]);
        Assert.InRange(coin[1], 0.7f, 0.75f);
        Assert.Matches("sprite=coin[1-4]", Line(shows[0], "Coin(Clone)"));
        Assert.Null(Line(shows[1], "Coin(Clone)"));
        Assert.NotNull(Line(shows[2], "Coin(Clone)"));
        Assert.Equal("\"Score: 0\"", Value(Line(shows[2], "Score"), "text"));
    }

    [Fact]
    public void CloudsAndTrailDriftLeftAndAreRemoved()
    {
        // Shows fall at 0.1, 0.6 and 12.6 seconds; clouds[0][0] and clouds[1][0] are taken to be
        // the same cloud, expected 1 unit further left after 0.5 s.
        var shows = Shows(Play("wait 0.1\nshow\nwait 0.5\nshow\nwait 12\nshow\n", Hawk));
        var clouds = shows.Select(s => Lines(s, "Cloud(Clone)")).ToArray();
        Assert.True(clouds[0].Length >= 4);
        Assert.All(clouds.SelectMany(c => c), c => Assert.Matches("sprite=cloud[1-3]", c));
        Assert.Contains(clouds[0], c => Position(c)[0] > 8.5f);
        Assert.Equal(Position(clouds[0][0])[0] - 1, Position(clouds[1][0])[0], 0.05);
        Assert.All(clouds[2], c => Assert.True(Position(c)[0] > -11f));
        Assert.True(OffsetX(shows[1]) > OffsetX(shows[0]));
        var trail = Lines(shows[2], "TrailSegment(Clone)").Select(t => Position(t)[0]).ToArray();
        Assert.True(trail.Length > 20);
        Assert.All(trail, x => Assert.InRange(x, -10.1f, 0f));
    }

    [Fact]
    public void PauseMenuPausesResumesAndRestarts()
    {
        // Shows fall after escape at about 0.2 s, a second later, after Resume and a second, right
        // after another escape, after Pause and a second, and after Restart and a second.
        var shows = Shows(Play("trigger 0.8\nwait 0.1\ntrigger 0\nwait 0.1\nkey escape\nshow\nwait 1\nshow\n" +
            "click Resume\nwait 1\nshow\nkey escape\nshow\nclick Pause\nwait 1\nshow\nkey escape\nclick Restart\nwait 1\nshow\n", Hawk));
        Assert.NotNull(Line(shows[0], "PauseMenu"));
        Assert.Equal("\"Score: 1\"", Value(Line(shows[0], "Score"), "text"));
        // Escape pauses game time as well as showing the menu.
        Assert.Equal(OffsetX(shows[0]), OffsetX(shows[1]));
        Assert.Equal(Line(shows[0], "Cloud(Clone)"), Line(shows[1], "Cloud(Clone)"));
        Assert.True(OffsetX(shows[2]) > OffsetX(shows[1]));
        Assert.Null(Line(shows[3], "PauseMenu"));
        Assert.Equal(OffsetX(shows[3]), OffsetX(shows[4]));
        // Restart from a paused game starts the new one running.
        Assert.StartsWith(Hawk, shows[5]);
        Assert.Null(Line(shows[5], "PauseMenu"));
        Assert.Equal("\"Score: 0\"", Value(Line(shows[5], "Score"), "text"));
        Assert.True(OffsetX(shows[5]) > 0);
    }
}
