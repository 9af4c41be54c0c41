using Xunit;
using static Player;

public class TreeRunTests
{
    const string Run = "SampleScene";

    /// <summary>
    /// One squeeze, then a release, then 2.5 s so the move and animation finish before the show.
    /// </summary>
    static string Pull(float value) => $"trigger {value}\nwait 0.2\ntrigger 0\nwait 2.5\nshow\n";

    static float[] Trees(string show) => Lines(show, "Tree(Clone)").Select(t => Position(t)[0]).ToArray();

    static string Score(string show) => Value(Line(show, "Score"), "text");

    [Fact]
    public void StrongPullMovesTheRunAndSendsTheEnemyBack()
    {
        // shows[0] follows the pull; shows[1..14] come every 0.02 s; then 15 after 4 s, 16 paused,
        // 17 resumed, 18 restarted.
        var shows = Shows(Play("trigger 0.9\nwait 0.2\nshow\ntrigger 0\n" + string.Concat(Enumerable.Repeat("wait 0.02\nshow\n", 14)) +
            "wait 4\nshow\nkey escape\nshow\nkey escape\nshow\nkey escape\nclick Restart\nwait 0.1\nshow\n", Run));
        Assert.Equal([-1.5f, 2f, 5f], Position(Line(shows[0], "Enemy")));
        Assert.Equal("met", Value(Line(shows[0], "Goal"), "material"));
        // The idle loop leaves the sprite to the congrats animation while it plays.
        Assert.All(shows[2..15], s => Assert.StartsWith("congrats", Value(Line(s, "Character"), "sprite")));
        Assert.Equal("(0.10, 0.00)", Value(Line(shows[15], "Background"), "offset"));
        // One full step moves the tree 2 units: 10.89 − 2 = 8.89. It also moves the background by
        // 0.10.
        Assert.Equal(8.89f, Trees(shows[15]).Single(), 0.01);
        Assert.Equal([-6f, 2f, 5f], Position(Line(shows[15], "Enemy")));
        Assert.Equal("notMet", Value(Line(shows[15], "Goal"), "material"));
        Assert.Equal("\"Score: 0\"", Score(shows[15]));
        Assert.NotNull(Line(shows[16], "PauseMenu"));
        Assert.Null(Line(shows[17], "PauseMenu"));
        Assert.StartsWith(Run, shows[18]);
        // Restart rebuilds the scene, so the tree is back at 10.89.
        Assert.Equal(10.89f, Trees(shows[18]).Single(), 0.01);
    }

    [Fact]
    public void PullStrengthsScoreAndTreesComePassAndGo()
    {
        var idle = Shows(Play("wait 1\nshow\n", Run)).Single();
        Assert.Equal([-6f, 2f, 5f], Position(Line(idle, "Enemy")));
        Assert.Equal(10.89f, Trees(idle).Single(), 0.01);

        var shows = Shows(Play(Pull(0.05f) + Pull(0.5f) + Pull(0.7f) + string.Concat(Enumerable.Repeat(Pull(1), 12)), Run));
        // Under 0.1 nothing happens; a weak pull moves a quarter step (0.5), a medium one half (1), both cost 1.
        Assert.Equal(10.89f, Trees(shows[0]).Single(), 0.01);
        Assert.Equal("\"Score: 0\"", Score(shows[0]));
        Assert.Equal(10.39f, Trees(shows[1]).Single(), 0.01);
        Assert.Equal("\"Score: -1\"", Score(shows[1]));
        Assert.Equal(9.39f, Trees(shows[2]).Single(), 0.01);
        Assert.Equal("\"Score: -2\"", Score(shows[2]));
        // Strong pulls k = 1..12 are shows[2 + k]: a full step each, a new tree every 5 steps.
        Assert.Equal(7.39f, Trees(shows[3])[0], 0.01);
        // k = 4 still shows one tree; the fifth step (shows[7]) adds the second.
        Assert.Single(Trees(shows[6]));
        Assert.Equal(2, Trees(shows[7]).Length);
        // The first tree is behind the character (x = -3) after 7 steps; the next pull counts it, once.
        Assert.Equal("\"Score: -2\"", Score(shows[9]));
        // Passing a tree is worth 5: −2 + 5 = 3. After 7 steps the first tree is at 9.39 − 14 =
        // −4.61.
        Assert.Equal("\"Score: 3\"", Score(shows[10]));
        Assert.Equal(3, Trees(shows[12]).Length);
        // At k = 11 the first tree is at 9.39 − 22 = −12.61, past −10.89 but still listed.
        Assert.Contains(Trees(shows[13]), x => x < -10.89f);
        // By k = 12 the first tree is gone, and removing it does not change the score.
        Assert.Equal(2, Trees(shows[14]).Length);
        Assert.Equal("\"Score: 3\"", Score(shows[14]));
    }
}
