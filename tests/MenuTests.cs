using Xunit;
using static Player;

public class MenuTests
{
    [Fact]
    public void BackgroundScrollsHawkWandersAndTreesSlideLeft()
    {
        // A tree comes with even odds every 2 s: 25 chances leave a miss under one in a million.
        var shows = Shows(Play("show\n" + string.Concat(Enumerable.Repeat("wait 2\nshow\n", 25))));
        // The two shows are 2 s apart, so any scrolling changes the offset text.
        Assert.NotEqual(Value(Line(shows[0], "Background"), "offset"), Value(Line(shows[1], "Background"), "offset"));
        Assert.NotEqual(Position(Line(shows[0], "Hawk")), Position(Line(shows[1], "Hawk")));
        // Trees appear at x = 10 and slide left from there.
        Assert.Contains(shows, s => Lines(s, "Tree(Clone)").Any(tree => Position(tree)[0] < 9));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        // Quit ends play before the show runs, so no "Scene:" is printed and the last line is
        // "Quit".
        var output = Play("click Quit\nshow\n");
        Assert.DoesNotContain("Scene:", output);
        Assert.EndsWith("Quit", output.Trim());
    }

    [Fact]
    public void SlidersSetVolumesAndMuteButtonsToggle()
    {
        var shows = Shows(Play("slide MainVolume 0.5\nslide MusicVolume 0.4\nshow\nclick Main\nshow\nclick Main\nshow\n" +
            "click Music\nclick Main\nclick Main\nshow\n"));
        Assert.Equal("0.20", Value(Line(shows[0], "AudioManager"), "volume"));
        // Two mute flags come back, one per audio source, in the order the manager prints them.
        Assert.Equal(["False", "False"], Values(Line(shows[0], "AudioManager"), "mute"));
        Assert.Equal("0.40", Value(Line(shows[0], "MusicVolume"), "slider"));
        Assert.Equal(["True", "True"], Values(Line(shows[1], "AudioManager"), "mute"));
        // While muted, all three buttons show the soundOn image.
        Assert.Equal(["soundOn", "soundOn", "soundOn"], new[] { "Music", "Sound", "Main" }.Select(b => Value(Line(shows[1], b), "image")));
        Assert.Equal(["False", "False"], Values(Line(shows[2], "AudioManager"), "mute"));
        Assert.Equal("soundOff", Value(Line(shows[2], "Main"), "image"));
        // Main mute on and off leaves the music muted by its own button.
        Assert.Equal(["True", "False"], Values(Line(shows[3], "AudioManager"), "mute"));
    }
}
