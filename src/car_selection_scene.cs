/*
 * Drives the car selection screen. One child of cars is active at a time, car_number tracks which
 * one, and the save data in l_d decides whether start_race, select_car or buy_car_ is offered.
 * Start loads the save, or resets and reloads it when none exists, and init then shows the
 * selected car. Browsing wraps around the children; buying and selecting change l_d and write it
 * at once; cash_up refreshes the cash and price texts. While the not-enough-cash panel or the
 * purchase confirmation is open, browsing, buying, starting and going back are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class car_selection_scene : MonoBehaviour {
    save_game l_d;
    public GameObject cars;
    /// <summary>
    /// Indexed by car_number, so it needs an entry for every child of cars; cash_up reads it on
    /// every refresh.
    /// </summary>
    public int[] car_prices;
    public GameObject not_enough_cash;
    public GameObject lock_;
    public GameObject buy_car_;
    public GameObject buy_car_confirmation;
    public GameObject select_car;
    public GameObject start_race;

    public Text price_t;
    public Text cash_t;

    public GameObject loading_bar;


    /// <summary>
    /// Display height taken in Start from the second child, so cars needs at least two children;
    /// each car browsed to is moved to this y.
    /// </summary>
    float h;
    /// <summary>
    /// Index of the car child being shown; while browsing it can differ from l_d.car_selected.
    /// </summary>
    int car_number;
	void Start () {

        
        h = cars.transform.GetChild(1).transform.position.y;
        l_d = static_class.load_game();
       
        
        if (l_d != null)
        {
            car_number = l_d.car_selected;
           
        }
        else
        {
           
            // There is no readable save: reset_mem writes the defaults and the reload picks them
            // up.
            static_class.reset_mem();
            l_d = static_class.load_game();
           

        }
        init();

    

    }
    void init()
    {
        car_number = l_d.car_selected;
        // A saved index past the last child falls back to 0; for example, car_selected 30 with 23
        // children shows car 0.
        if (car_number > cars.transform.childCount - 1)
        {
            car_number = 0;

        }
        cars.transform.GetChild(car_number).gameObject.SetActive(false);
        start_race.SetActive(false);
        buy_car_.SetActive(false);
        select_car.SetActive(false);
        if (l_d.cars_unlocked[car_number] )
        {
            // Right after load car_number equals car_selected unless it was clamped, so this shows
            // start_race.
            if (l_d.car_selected != car_number)
            {
                select_car.SetActive(true);
            }
            else
            {

                start_race.SetActive(true);
            }
        }
        else
        {
            buy_car_.SetActive(true);
        }

        cars.transform.GetChild(car_number).gameObject.SetActive(true);
        cash_t.text = l_d.cash.ToString();
        cash_up();
    }
    public void next_car()
    {
        if (!not_enough_cash.activeInHierarchy && !buy_car_confirmation.activeInHierarchy)
        {
            Debug.Log("next");
            cars.transform.GetChild(car_number).gameObject.SetActive(false);
            start_race.SetActive(false);
            buy_car_.SetActive(false);
            select_car.SetActive(false);
            lock_.SetActive(false);
            // Wraps forward: with 5 children, moving past index 4 returns to 0.
            car_number++;
            if (car_number > cars.transform.childCount - 1)
            {
                car_number = 0;

            }
            // Keeps the car's x and z but sets y to the shared display height h.
            cars.transform.GetChild(car_number).transform.position = new Vector3(cars.transform.GetChild(car_number).position.x, h, cars.transform.GetChild(car_number).position.z);

            cars.transform.GetChild(car_number).gameObject.SetActive(true);
            if (l_d.cars_unlocked[car_number])
            {
                // An unlocked car that is not the saved choice offers select_car; the saved car
                // offers start_race.
                if (l_d.car_selected != car_number)
                {
                    select_car.SetActive(true);
                }
                else
                {

                    start_race.SetActive(true);
                }
            }
            else
            {

                lock_.SetActive(true);
                buy_car_.SetActive(true);
            }
        }
       
        cash_up();
    }
    public void prev_car()
    {
        if (!not_enough_cash.activeInHierarchy && !buy_car_confirmation.activeInHierarchy)
        {
            cars.transform.GetChild(car_number).gameObject.SetActive(false);
            start_race.SetActive(false);
            buy_car_.SetActive(false);
            select_car.SetActive(false);
            lock_.SetActive(false);
            // Wraps backward: from index 0 with 5 children, the previous car is index 4.
            car_number--;
            if (car_number < 0)
            {
                car_number = cars.transform.childCount - 1;

            }
            cars.transform.GetChild(car_number).transform.position = new Vector3(cars.transform.GetChild(car_number).position.x, h, cars.transform.GetChild(car_number).position.z);

            cars.transform.GetChild(car_number).gameObject.SetActive(true);
            if (l_d.cars_unlocked[car_number])
            {
                if (l_d.car_selected != car_number)
                {
                    select_car.SetActive(true);
                }
                else
                {

                    start_race.SetActive(true);
                }
            }
            else
            {

                lock_.SetActive(true);
                buy_car_.SetActive(true);
            }
        }
        cash_up();
    }
    public void buy_car()
    {
       if(!not_enough_cash.activeInHierarchy && !buy_car_confirmation.activeInHierarchy)
        {
            // Equal cash is enough, so 500 cash can buy a car priced 500. Only the confirmation
            // panel opens here, and cash changes only in buy_car_confirmed.
            if (l_d.cash >= car_prices[car_number])
            {
                buy_car_confirmation.SetActive(true);
            }
            else
            {
                not_enough_cash.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Makes the shown car the saved selection and writes the save file at once.
    /// </summary>
    public void select_car_()
    {
        select_car.SetActive(false);
        start_race.SetActive(true);
       
       
            l_d.car_selected = car_number;
        
        static_class.save_game(l_d);
    }
    /// <summary>
    /// Called after confirmation: unlocks the shown car, subtracts its price and saves. It then
    /// offers select_car, so the bought car still has to be selected before racing; the cash check
    /// was done in buy_car.
    /// </summary>
    public void buy_car_confirmed()
    {
        start_race.SetActive(false);
        buy_car_.SetActive(false);
        l_d.cars_unlocked[car_number] = true;
        l_d.cash -= car_prices[car_number];
      
        lock_.SetActive(false);
        select_car.SetActive(true);
       
        static_class.save_game(l_d);
        cash_up();
    }
    /// <summary>
    /// Called after every browse, init and purchase, so the price text always follows car_number.
    /// </summary>
    void cash_up()
    { 

        cash_t.text = l_d.cash.ToString();
        price_t.text = car_prices[car_number].ToString();
    }
    public void start_race_()
    {
        if (!not_enough_cash.activeInHierarchy && !buy_car_confirmation.activeInHierarchy)
        {
            StartCoroutine("start_r");
        }
    }
    public void back()
    {
        if (!not_enough_cash.activeInHierarchy && !buy_car_confirmation.activeInHierarchy)
        {
            StartCoroutine("back_");

           
        }

    }
    IEnumerator back_()
    {
        // Loads build index 2 asynchronously; the loop below only yields until the load finishes.
        AsyncOperation operation = SceneManager.LoadSceneAsync(2);

        if (loading_bar != null)
        {
            loading_bar.SetActive(true);
        }

        while (!operation.isDone)
        {
            yield return null;
        }
    }
    IEnumerator start_r()
    {

        // Stage scenes start at build index 3, so stage_selected 0 loads scene 3 and
        // stage_selected 4 loads scene 7.
        AsyncOperation operation = SceneManager.LoadSceneAsync(static_class.stage_selected + 3);

        if (loading_bar != null)
        {
            loading_bar.SetActive(true);
        }

        while (!operation.isDone)
        {
            yield return null;
        }
    }


}
