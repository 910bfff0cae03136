/*
 * Runs a race in scene 3 and checks how the selected car is built and wired, what checkpoints, the
 * fall zone, the race menu and the sound buttons do, and what is saved. Events are triggered with
 * enter and click commands and read back from printed "sound:" lines, active objects and the save.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Race start, checkpoints and win, fall and game over, race menu, sound off/on.
/// </summary>
public class race_tests : game_test
{
    [Fact]
    public void the_saved_car_spawns_wired_with_its_sounds_camera_sky_and_buttons()
    {
        race(s =>
        {
            s.cars_unlocked[2] = true;
            s.car_selected = 2;
        });
        GameObject car = Host.player();
        // The "(Clone)" name shows the car was cloned from the prefab of the saved selection, car
        // 2.
        Assert.Equal("car 2(Clone)", car.name);
        near(find("spawn point").transform.position, car.transform.position);
        CarController controller = car.GetComponent<CarController>();
        AudioSource[] sounds = find("sound(Clone)").GetComponents<AudioSource>();
        // The cloned sound object carries two audio sources: the first is wired to the engine, the
        // second to its turbine.
        Assert.Same(sounds[0], controller.engine.sound);
        Assert.Same(sounds[1], controller.engine.turbine.sound);
        Assert.Same(find("scene_manager").GetComponent<scene_manager>().buttons, controller.buttons);
        // The scene's own Main Camera is gone and the cloned Cam is the main camera, sharing the
        // very material instance of the sky_b renderer as its skybox.
        Assert.False(on("Main Camera"));
        Assert.Equal("Cam(Clone)", Camera.main.gameObject.name);
        Assert.Same(find("sky_b(Clone)").GetComponent<MeshRenderer>().material, Camera.main.GetComponent<Skybox>().material);
        Assert.Same(find("Canvas").transform, find("rater(Clone)").transform.parent);
        Assert.Same(find("Canvas").transform, find("Sound_buttons(Clone)").transform.parent);
    }

    [Fact]
    public void a_race_started_without_a_save_writes_the_defaults_first()
    {
        start();
        run("click start");
        // The save is deleted after car selection, so spawning the race must write the defaults
        // again and fall back to car 0.
        File.Delete(save_file);
        run("click start");
        Assert.Equal("car 0(Clone)", Host.player().name);
        Assert.Equal(100, saved.cash);
    }

    [Fact]
    public void checkpoints_blast_once_and_the_last_one_wins_the_reward()
    {
        race();
        Assert.Contains("sound: blast", run("enter checkpoint 1"));
        Assert.True(find("checkpoint 1").transform.GetChild(0).gameObject.activeSelf);
        // A second entry into the same checkpoint plays no blast.
        Assert.DoesNotContain("sound: blast", run("enter checkpoint 1"));
        Assert.Contains("sound: win", run("enter checkpoint 2"));
        Assert.True(find("checkpoint 2").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(on("win panel") && !on("game play buttons"));
        // Stage 0's reward of 100 is shown as the final cash and added to the starting 100, giving
        // 200 saved, and stage 1 unlocks.
        Assert.Equal("100", text("final cash"));
        Assert.Equal(200, saved.cash);
        Assert.True(saved.stages_unlocked[1]);
        Assert.True(Host.player().GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void falling_blasts_the_player_and_shows_game_over_0_2_s_later()
    {
        race();
        GameObject car = Host.player();
        // The fall zone deactivates the car and puts the explosion where it was; game over appears
        // only after 0.2 s.
        Assert.Contains("sound: blast", run("enter fall zone"));
        Assert.False(car.activeSelf);
        near(car.transform.position, find("death explosion").transform.position);
        Assert.True(!on("game play buttons") && !on("game over"));
        run("wait 0.2");
        Assert.True(on("game over"));
    }

    [Fact]
    public void the_race_menu_pauses_toggles_the_terrain_and_changes_scene()
    {
        race();
        Rigidbody body = Host.player().GetComponent<Rigidbody>();
        Assert.Contains("sound: button", run("click pause"));
        // Pause shows its panel and makes the car kinematic; pausing again undoes both.
        Assert.True(on("pause panel") && body.isKinematic);
        run("click pause");
        Assert.True(!on("pause panel") && !body.isKinematic);
        run("click terrain");
        Assert.False(on("Terrain"));
        run("click terrain");
        Assert.True(on("Terrain"));
        // Restart reloads scene 3 with a new car and menu goes back to scene 0; after winning
        // again, next stage leads to scene 1.
        run("click pause", "click restart");
        Assert.Equal(3, scene);
        Assert.NotSame(body.gameObject, Host.player());
        run("click pause", "click menu");
        Assert.Equal(0, scene);
        run("click start", "click start", "enter checkpoint 2", "click next stage");
        Assert.Equal(1, scene);
    }

    [Fact]
    public void sound_off_silences_the_camera_and_swaps_the_buttons()
    {
        race();
        run("click sound off");
        Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
        Assert.True(!on("sound off") && on("sound on"));
        // With sound off a button click prints no sound line at all.
        Assert.DoesNotContain("sound:", run("click pause"));
        run("click sound on");
        Assert.True(Camera.main.GetComponent<AudioListener>().enabled);
        Assert.True(on("sound off") && !on("sound on"));
        Assert.Contains("sound: button", run("click pause"));
    }
}
