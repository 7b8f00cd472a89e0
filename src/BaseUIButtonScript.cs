/*
 * An empty MonoBehaviour that adds no fields, methods or lifecycle messages.
 */
using UnityEngine;

public class BaseUIButtonScript : MonoBehaviour
{
}
