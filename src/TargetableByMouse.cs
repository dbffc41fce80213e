/*
 * Clicking this object's collider makes its Alive component the Controller's target.
 */
using UnityEngine;

public class TargetableByMouse : MonoBehaviour
{
	void OnMouseDown() {
		Controller.Instance.SetTarget(GetComponent<Alive>());
	}

}
