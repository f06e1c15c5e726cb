/*
 * On press, prints the assigned tool's description to the Unity console; toolinfo must be set
 * first.
 */
using UnityEngine;

public class PVZ_WindowGemsTips : MonoBehaviour {
	

	public PVZ_Tool_info toolinfo = null;
	
	
	void OnPress()
	{			
		print( toolinfo.Get_describe() );
	}
	
}
