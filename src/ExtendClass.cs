/*
 * Extension helper that shows or hides an Image's whole GameObject.
 */
using UnityEngine.UI;

public static class ExtendClass
{
	public static void SetActive(this Image image, bool active)
	{
		image.gameObject.SetActive(active);
	}
}
