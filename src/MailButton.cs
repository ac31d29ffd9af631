/*
 * Opens the device's mail client with a mailto link and subject when clicked, provided an address
 * is set.
 */
using UnityEngine;

public class MailButton : MonoBehaviour {
	public string MailAddr = string.Empty;
	public string Subject	= "Comments";

	void	Start () {
	}

	void	OnClick()
	{
		if ( MailAddr.Length > 0 && !MailAddr.Equals( string.Empty ) )
		{	
			Application.OpenURL( "mailto:" + MailAddr + "?subject=" + Subject );
		}
	}
}
