/*
 * Checks the save on first launch and after a bad write, then the menu and car-selection scenes,
 * by driving the game with typed commands and reading what is on screen and what is saved. Scene
 * numbers are asserted as they stand: one start click from scene 0 reaches scene 1, back from
 * there reaches scene 2, and two more start clicks reach scene 3. The browsing here goes over
 * three cars, with car 1 priced 80.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// First launch and save, main menu, browse cars, buy a car, select and go.
/// </summary>
public class menu_tests : game_test
{
    /// <summary>
    /// Name of the first active object whose name begins with "car ", or null when there is none:
    /// the car currently on display.
    /// </summary>
    static string shown => Player.all().Find(g => g.name.StartsWith("car ") && g.activeInHierarchy)?.name;

    [Fact]
    public void first_launch_writes_the_defaults_and_a_save_is_read_back()
    {
        start();
        save_game s = saved;
        Assert.Equal(100, s.cash);
        Assert.Equal(0, s.car_selected);
        Assert.Equal(static_class.total_cars, s.cars_unlocked.Length);
        Assert.True(s.cars_unlocked[0] && !s.cars_unlocked[1] && s.stages_unlocked[0] && !s.stages_unlocked[1]);
        Assert.Equal(100, s.stage_reward[0]);
        Assert.Equal(10000, s.stage_reward[99]);
        // The edited save is written and the game relaunched, so the 555 shown after start can
        // only come from reading it back.
        s.cash = 555;
        s.cars_unlocked[2] = true;
        static_class.save_game(s);
        relaunch();
        run("click start");
        Assert.Equal("555", text("cash"));
        Assert.True(saved.cars_unlocked[2]);
    }

    [Fact]
    public void an_unreadable_save_reads_as_none_and_the_defaults_are_written_again()
    {
        start();
        // Overwrites the save with text that is not a save; the relaunch must print a line
        // containing "invalid" and write the defaults again, hence cash 100.
        File.WriteAllText(save_file, "not a save");
        relaunch();
        Assert.Contains("invalid", output);
        Assert.Equal(100, saved.cash);
    }

    [Fact]
    public void start_shows_the_loading_bar_and_loads_car_selection_and_exit_quits()
    {
        start();
        // The button is invoked directly, without stepping frames, so the loading bar is up while
        // the scene is still 0; the 0.1 s wait lets the pending load finish.
        find("start").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.True(on("loading bar"));
        Assert.Equal(0, scene);
        run("wait 0.1");
        Assert.Equal(1, scene);
        run("click back", "click exit");
        Assert.Contains("quit", output);
        Assert.True(Application.quit_called);
    }

    [Fact]
    public void browsing_shows_each_car_with_its_price_and_wraps_at_both_ends()
    {
        start();
        run("click start");
        Assert.Equal("car 0", shown);
        Assert.Equal("100", text("cash"));
        Assert.Equal("0", text("price"));
        // With the defaults car 0 is unlocked and selected, so start shows and neither select, buy
        // nor lock does.
        Assert.True(on("start") && !on("select") && !on("buy") && !on("lock"));
        run("click next");
        Assert.Equal("car 1", shown);
        Assert.Equal("80", text("price"));
        Assert.True(on("lock") && on("buy") && !on("start"));
        // From car 1, two more nexts go to car 2 and wrap to car 0, and prev from car 0 wraps back
        // to car 2.
        run("click next", "click next");
        Assert.Equal("car 0", shown);
        run("click prev");
        Assert.Equal("car 2", shown);
        Assert.Equal(2, find("car 2").transform.position.y);
    }

    [Fact]
    public void buying_asks_first_then_pays_and_too_little_cash_warns()
    {
        start();
        run("click start", "click next", "click buy");
        Assert.True(on("buy confirmation"));
        // With the confirmation open, next, prev and back change neither the car nor the scene.
        run("click next", "click prev", "click back");
        Assert.Equal("car 1", shown);
        Assert.Equal(1, scene);
        run("click yes");
        Assert.False(on("buy confirmation"));
        // Paying 80 out of 100 leaves 20, both shown and saved.
        Assert.Equal("20", text("cash"));
        Assert.True(on("select") && !on("lock") && !on("buy"));
        Assert.Equal(20, saved.cash);
        Assert.True(saved.cars_unlocked[1]);
        run("click next", "click buy");
        Assert.True(on("not enough cash"));
        // While the warning is up, neither buy nor next has an effect: no confirmation opens and
        // car 2 stays shown; ok then closes the warning and cash stays 20.
        run("click buy", "click next");
        Assert.False(on("buy confirmation"));
        Assert.Equal("car 2", shown);
        run("click ok");
        Assert.False(on("not enough cash"));
        Assert.Equal(20, saved.cash);
    }

    [Fact]
    public void select_saves_the_car_then_start_loads_the_stage_and_back_the_menu()
    {
        start(s => s.cars_unlocked[1] = true);
        run("click start", "click next", "click select");
        Assert.Equal(1, saved.car_selected);
        Assert.True(on("start") && !on("select"));
        run("click back");
        Assert.Equal(2, scene);
        run("click start", "click start");
        Assert.Equal(3, scene);
    }

    [Fact]
    public void a_saved_car_past_the_last_falls_back_to_car_0()
    {
        // Saved index 7 is past the last car, so car 0 is shown, with select offered rather than
        // start.
        start(s => s.car_selected = 7);
        run("click start");
        Assert.Equal("car 0", shown);
        Assert.True(on("select") && !on("start"));
    }
}
