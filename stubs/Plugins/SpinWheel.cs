// Stand-in for the GameBench spin-wheel plug-in: the wheel component of the lucky-wheel mini-game.
// Only its setup is called; it is logged.
using UnityEngine;

namespace GameBench
{
    public class SpinWheel : MonoBehaviour
    {
        public void RunSetup()
        {
            Debug.Log("[SpinWheel stand-in] RunSetup");
        }
    }
}
