/*
 * Runs a frame-counted splash sequence in which the second splash image starts transparent, fades
 * in, fades out, and then every splash object is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading;

public class SplashScreens : MonoBehaviour 
{
	public GameObject[] SplashScreen;
	Color colorSplash;
	/// <summary>
	/// Worked numbers: frames -80 to -61 (20 frames) add 0.05 alpha, reaching 1.0. Frames 61 to 80
	/// remove it again. From 110 on, the objects are hidden.
	/// </summary>
	int numberIterations = -80;

    void Start () 
	{
		colorSplash = SplashScreen[1].GetComponent<Image>().color;
		colorSplash.a = 0.00f;
		SplashScreen[1].GetComponent<Image>().color = colorSplash;
		Thread.Sleep(1000);
	}
	
	void Update () 
	{
		if (numberIterations<-60) 
        {
			colorSplash = SplashScreen[1].GetComponent<Image>().color;
			colorSplash.a=colorSplash.a+0.05f;
			SplashScreen[1].GetComponent<Image>().color = colorSplash;
		}
		else if (numberIterations>60 && numberIterations<=80) 
        {
			colorSplash = SplashScreen[1].GetComponent<Image>().color;
			colorSplash.a=colorSplash.a-0.05f;
			SplashScreen[1].GetComponent<Image>().color = colorSplash;
		}
		else if (numberIterations>=110) 
        {
			foreach (GameObject item in SplashScreen) item.SetActive(false);
		}
		numberIterations++;
	}
}
