/*
 * An empty component that adds nothing beyond what MonoBehaviour gives.
 */
using UnityEngine;

public class OficialTimer : MonoBehaviour {
}
