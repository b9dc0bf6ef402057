/*
 * Each frame, while camActive is set, the main camera renders no layers and Camera1 renders
 * instead; otherwise the main camera renders all layers.
 */
using UnityEngine;
namespace Opsive.ThirdPersonController.Wrappers
{
public class cameraChange : MonoBehaviour {
	public static bool camActive=false;
	public Camera Camera1;

	public void Update () {
if(camActive)
{
		Camera.main.cullingMask = 0;
Camera1.enabled=true;
		print(":-D");


		}
		else
		{
Camera.main.cullingMask =-1;
Camera1.enabled=false;

		}
	}
}
}
