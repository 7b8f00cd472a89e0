/*
 * Aims the camera controller at the hud's player, which needs a GameHud on the same object, or
 * sets the controller back to smooth follow.
 */
using EVP;
using UnityEngine;

public class CameraCycles : MonoBehaviour
{
	public VehicleCameraController cameraController;

	public void SetCamera()
	{
		cameraController.target = GetComponent<GameHud>().player.transform;
	}

	public void ResetCamera()
	{
		cameraController.mode = VehicleCameraController.Mode.SmoothFollow;
	}
}
