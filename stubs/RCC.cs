// Stand-in for the car-controller package's two classes that src/ uses, not the package: no physics,
// the example lifts the wheels and sets them down.
using UnityEngine;

public class RCC_WheelCollider : MonoBehaviour {
	public bool isGrounded = true;
}

public class RCC_Camera : MonoBehaviour {
	public Transform playerCar;
}
