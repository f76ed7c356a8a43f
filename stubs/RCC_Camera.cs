// Stand-in for the car camera of the Realistic Car Controller asset: the car it follows.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}
