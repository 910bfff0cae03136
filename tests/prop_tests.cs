/*
 * Checks the props' scripts frame by frame: rod spin, gun and turret turning under held keys, the
 * chase camera and the menu panel's easing and jumps. Each test starts a race or the menu, changes
 * a transform, rigidbody or key, steps game time with the wait and key commands and compares
 * vectors to within 0.01.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The scene props.
/// </summary>
public class prop_tests : game_test
{
    [Fact]
    public void the_rods_keep_spinning_at_ang_vel()
    {
        race();
        Rigidbody rod = find("rod 1").GetComponent<Rigidbody>();
        rod.angularVelocity = Vector3.up;
        run("wait 0.02");
        // Whatever it was set to, one frame later the rod's angular velocity is back at (0, 0,
        // 100).
        near(new Vector3(0, 0, 100), rod.angularVelocity);
    }

    [Fact]
    public void the_keys_turn_the_gun_in_radians_per_second()
    {
        race();
        Transform turret = find("turret").transform;
        Transform gun = find("gun").transform;
        // Holding W for 0.1 s tilts the gun by one radian, so its forward goes from (0, 0, 1) to
        // (0, -sin 1, cos 1).
        run("key W 0.1");
        near(new Vector3(0, -MathF.Sin(1), MathF.Cos(1)), gun.forward);
        // A stays held through the D press, and the turret still ends one radian toward +x; the
        // gun's forward is its own tilt turned with the turret, giving (sin 1 cos 1, -sin 1, cos 1
        // cos 1).
        Player.keys.Add(KeyCode.A);
        run("key D 0.1");
        near(new Vector3(MathF.Sin(1), 0, MathF.Cos(1)), turret.forward);
        near(new Vector3(MathF.Sin(1) * MathF.Cos(1), -MathF.Sin(1), MathF.Cos(1) * MathF.Cos(1)), gun.forward);
        // S and A for 0.1 s each undo both turns, leaving the gun facing straight forward.
        run("key S 0.1", "key A 0.1");
        near(Vector3.forward, gun.forward);
    }

    [Fact]
    public void the_camera_starts_at_the_car_offset_and_chases_it()
    {
        race();
        Transform car = Host.player().transform;
        Transform cam = Camera.main.transform;
        near(car.position + new Vector3(0, 3, -6), cam.position);
        car.position = car.position + new Vector3(0, 0, 10);
        run("wait 0.02");
        // Before the move the camera sat 6 behind the car, so after the car jumps 10 forward it is
        // 16 behind; one frame must leave it strictly between the two.
        Assert.InRange(cam.position.z, car.position.z - 15.9f, car.position.z - 6.1f);
        run("wait 3");
        near(car.position + new Vector3(0, 3, -6), cam.position);
        near((car.position - cam.position).normalized, cam.forward);
    }

    [Fact]
    public void the_menu_panel_eases_to_its_targets_and_jumps_there()
    {
        start();
        Transform panel = find("menu panel").transform;
        initial_ui_movements moves = panel.GetComponent<initial_ui_movements>();
        run("wait 3");
        near(moves.intermediate_pos_1, panel.position);
        run("click slide 1", "wait 3");
        near(moves.final_pos, panel.position);
        // Jump 0 puts the panel straight at (640, -200, 0), and later slide 0 eases it back there
        // within 3 s.
        run("click jump 0");
        near(new Vector3(640, -200, 0), panel.position);
        run("click jump 2");
        near(moves.intermediate_pos_1, panel.position);
        run("click jump 1", "click slide 2");
        Assert.True(panel.position.y < moves.final_pos.y);
        run("click slide 0", "wait 3");
        near(new Vector3(640, -200, 0), panel.position);
    }
}
