using UnityEngine;

/// <summary>
/// Spins the wheel about local X at speed degrees per second. It turns only while the static
/// gameManager.OpponentWheelRotate is true.
/// </summary>
public class WheelRotate : MonoBehaviour {

    public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (gameManager.OpponentWheelRotate)
        {
            gameObject.transform.Rotate(speed * Time.deltaTime, 0, 0);
        }
	}
}
