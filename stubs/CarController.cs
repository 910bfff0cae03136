// Stand-in for the vehicle asset's CarController, outside code: only the members that src/ calls.
// It holds what scene_manager hands it; no driving is simulated.
using System;
using UnityEngine;

public class CarController : MonoBehaviour
{
    public GameObject[] buttons;
    public Engine engine = new Engine();

    [Serializable]
    public class Engine
    {
        public AudioSource sound;
        public bool hasTurbine;
        public Turbine turbine = new Turbine();
    }

    [Serializable]
    public class Turbine
    {
        public AudioSource sound;
    }
}
