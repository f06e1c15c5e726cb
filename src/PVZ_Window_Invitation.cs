/*
 * Invitation window holding confirm and cancel buttons and a head texture, with no behaviour of
 * its own.
 */
using UnityEngine;

public class PVZ_Window_Invitation : NGUI_windowBase
{
	public UIImageButton sure;

	public UIImageButton cancel;

	public UITexture head;
}
