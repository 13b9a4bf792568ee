/*
 * A behaviour whose back and select handlers do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class selectScene : MonoBehaviour
{
    public void backButton(int index)
    {
    }

    public void selectButton(int index)
    {

     }

}
