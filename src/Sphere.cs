using UnityEngine;

public class Sphere : MonoBehaviour
{
    // Set by MainMenu.Start on the menu's sphere.
    public bool pressiPhonePassButton;
}
