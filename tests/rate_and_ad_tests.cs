/*
 * Checks when the rate prompt and the ads appear, counted over launches in the played_without_rate
 * and played_without_ad save fields, and what the prompt's buttons and a lost network do. Ad
 * traffic is read from the printed output and from the colours of indicator objects.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rate prompt and the ads.
/// </summary>
public class rate_and_ad_tests : game_test
{
    /// <summary>
    /// Number of output lines that are exactly line, with an optional \r so Windows line endings
    /// still match.
    /// </summary>
    int count(string line) => Regex.Matches(output, "^" + line + "\r?$", RegexOptions.Multiline).Count;

    static Color color(string indicator) => find(indicator).GetComponent<MeshRenderer>().material.color;

    [Fact]
    public void the_rate_prompt_shows_at_its_turn_later_resets_it_and_never_stops_it()
    {
        start();
        relaunch();
        relaunch();
        // The first launch and two relaunches give a count of 3 with no prompt yet; the fourth
        // launch shows it.
        Assert.Equal(3, saved.played_without_rate);
        Assert.False(on("rate_us"));
        relaunch();
        Assert.True(on("rate_us"));
        run("click later");
        Assert.False(on("rate_us"));
        // Later hides the prompt and resets the count to 0.
        Assert.Equal(0, saved.played_without_rate);
        save_game s = saved;
        s.played_without_rate = 3;
        static_class.save_game(s);
        relaunch();
        // Never sets never_rate, and the prompt stays away on the next launch.
        run("click never");
        Assert.True(saved.never_rate);
        relaunch();
        Assert.False(on("rate_us"));
    }

    [Fact]
    public void rating_needs_the_network_then_opens_the_store_page()
    {
        // A count of 3 makes the prompt show on the first launch.
        start(s => s.played_without_rate = 3);
        run("net off", "click rate");
        Assert.True(on("no_net") && !on("r_u_sure"));
        run("click ok", "net on", "click rate");
        Assert.True(on("r_u_sure"));
        Assert.Contains("open url: market://details?id=com.example.car_game", run("click yes"));
        Assert.True(saved.rated);
        Assert.False(on("rate_us"));
    }

    [Fact]
    public void the_ads_show_at_their_turn_and_a_failed_ad_is_asked_again_once_per_failure()
    {
        start();
        relaunch();
        relaunch();
        Assert.Equal(3, saved.played_without_ad);
        Assert.False(on("ads"));
        Application.network = NetworkReachability.NotReachable;
        relaunch();
        Assert.True(on("ads"));
        // Showing the ads resets their count to 0.
        Assert.Equal(0, saved.played_without_ad);
        Assert.Equal(Color.red, color("banner indicator"));
        Assert.Equal(Color.red, color("interstitial indicator"));
        Assert.Equal(Color.red, color("rewarded failed indicator"));
        run("wait 25", "net on", "wait 10");
        // Over the 35 s the rewarded video is requested four times: three requests fail while
        // offline and one is shown once the network is back.
        Assert.Equal(3, count("ad failed: rewarded video: no network"));
        Assert.Equal(4, count("ad request: rewarded video"));
        Assert.Equal(1, count("ad shown: rewarded video"));
        Assert.Equal(1, count("ad shown: banner"));
        Assert.Equal(1, count("ad shown: interstitial"));
        Assert.Equal(Color.green, color("interstitial indicator"));
        Assert.Equal(Color.green, color("rewarded loaded indicator"));
    }
}
