/*
 * An empty component that adds no behaviour of its own to MonoBehaviour.
 */
using UnityEngine;

public class Car : MonoBehaviour {
}
