/*
 * Empty MonoBehaviour: it declares no fields and runs no code.
 */
using UnityEngine;

public class AutoDoorOpenerAI : MonoBehaviour {
}
