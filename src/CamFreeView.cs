/*
 * An empty MonoBehaviour: it declares no fields or messages, so it adds no behaviour.
 */
using UnityEngine;

public class CamFreeView : MonoBehaviour {
}
