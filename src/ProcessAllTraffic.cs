/*
 * An empty component with no fields, methods or lifecycle messages.
 */
using UnityEngine;

public class ProcessAllTraffic : MonoBehaviour
{
}
