/*
 * Holds empty Start and Update methods, so it does nothing.
 */
using UnityEngine;

public class CreditsPanel : MonoBehaviour
{
	private void Start()
	{
		
	}
	
	private void Update()
	{
		
	}
}
