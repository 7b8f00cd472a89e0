/*
 * A singleton holding the array of player cars.
 */
using UnityEngine;

public class PlayerCar : CustomUnitySingleton<PlayerCar>
{
	public GameObject[] cars;
}
