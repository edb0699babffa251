/*
 * Keeps switching the Image on this GameObject between fully clear and fully opaque every half
 * second, starting in Start and running until StopBlinking halts every coroutine on this
 * component.
 */
using UnityEngine;
using UnityEngine.UI ;
using System.Collections;

public class BlinkingImage : MonoBehaviour
{
    Image image;
	
	void Start () 
	{
		image = GetComponent<Image>(); 
		StartBlinking();
	}
	
    private IEnumerator Blink()
    {
        while (true)
        {
            // Alpha is compared as text, so only exactly 0 or 1 toggles; any other alpha, such as
            // 0.5, takes the default branch and waits a frame forever without changing.
            switch (image.color.a.ToString())
            {
                case "0":
                    image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
                    yield return new WaitForSeconds(0.5f);
                    break;
                case "1":
                    image.color = new Color(image.color.r, image.color.g, image.color.b, 0f);
                    yield return new WaitForSeconds(0.5f);
                    break;
                default:
                    yield return null;
                    break;
            }
        }
    }   
	
     void StartBlinking()
     {
          StopAllCoroutines();
          // Started by method name, so renaming Blink breaks this without a compile error.
          StartCoroutine("Blink");
     }
	
     void StopBlinking()
     {
          StopAllCoroutines();
     }	
}
