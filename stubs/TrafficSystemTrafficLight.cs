// Stand-in for the traffic system plug-in's traffic light: only its colour.
using UnityEngine;

public class TrafficSystemTrafficLight : MonoBehaviour
{
    public enum Status { Green, Red }
    public Status status;
}
