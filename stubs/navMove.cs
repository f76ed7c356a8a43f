// Stand-in for the waypoint mover of the Simple Waypoint System asset (SWS.navMove) that drives the
// opponent's car: StartMove and Stop, keeping whether it is moving.
using UnityEngine;

namespace SWS
{
    public class navMove : MonoBehaviour
    {
        public bool moving;

        public void StartMove() => moving = true;
        public void Stop() => moving = false;
    }
}
