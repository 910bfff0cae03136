/*
 * Shared static state and save-file access: stage_selected, the rate and ad thresholds, and
 * loading and saving of save_game as JSON in tg.tg under Application.persistentDataPath. reset_mem
 * writes a fresh save: 100 stages with only the first unlocked, rewards of 100 times the stage
 * number, only car 0 of total_cars unlocked, and 100 cash.
 */
using UnityEngine;

public class static_class : MonoBehaviour {

    public static int stage_selected;
    /// <summary>
    /// Compared as played_without_rate &gt;= turns_after_rate - 1, so 4 means the prompt shows on
    /// the fourth counted run.
    /// </summary>
    public static int turns_after_rate = 4;
    /// <summary>
    /// Number of counted plays before the ads are shown.
    /// </summary>
    public static int turns_after_ad = 4;
    public static int times_played;

    /// <summary>
    /// Sets the length of cars_unlocked in a fresh save.
    /// </summary>
    public static int total_cars = 23;

    public static void reset_mem()
    {
        save_game l_d = new save_game();
        l_d.stages_unlocked = new bool[100];
        l_d.stage_reward= new int[100];

        l_d.cars_unlocked = new bool[total_cars];
        for (int i = 0; i < 100; i++)
        {
            l_d.stages_unlocked[i] = false;
            // Stage i pays 100*(i+1): stage 0 pays 100 and stage 99 pays 10000.
            l_d.stage_reward[i] = 100 * (i + 1);
        }
        l_d.cars_unlocked[0] = true;
        for(int i=1;i<total_cars;i++)
        {
            l_d.cars_unlocked[i] = false;

        }
        l_d.stages_unlocked[0] = true;
        l_d.car_selected = 0;
        l_d.cash = 100;
        save_game(l_d);
    }
    public static save_game load_game()
    {

        return Serializer.Load<save_game>(Application.persistentDataPath + "/tg.tg");
    }
    public static void save_game(save_game l_d)
    {
        Serializer.Save<save_game>(Application.persistentDataPath + "/tg.tg", l_d);
    }
}
