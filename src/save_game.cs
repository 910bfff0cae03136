/*
 * Player progress that static_class writes and reads as JSON; the arrays stay null in a new
 * instance until reset_mem sizes them.
 */
using UnityEngine;
using System;

[Serializable]
public class save_game
{
    public int cash = 0;
    public bool[] stages_unlocked;
    public int[] stage_reward;
    public int car_selected = 0;
    public bool[] cars_unlocked;
    public bool rated = false;
    public int played_without_rate = 0;
    public int played_without_ad = 0;
    public bool never_rate = false;
}
