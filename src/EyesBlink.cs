using UnityEngine;
using System.Collections;

public class EyesBlink : MonoBehaviour
{
		public SpriteRenderer[] eyes;
		public Sprite OpenedEye, ClosedEye;
		public float blinkDuration = 0.1f;
		public float blinkFrequencyMin = 2f;
		public float blinkFrequencyMax = 5f;

		//tiempo hasta el siguiente parpadeo
		private float nextBlinkTime;

		/// <summary>
		/// First blink falls between blinkFrequencyMin and blinkFrequencyMax seconds, 2 to 5 by
		/// default.
		/// </summary>
		void Start ()
		{
				nextBlinkTime = Random.Range (blinkFrequencyMin, blinkFrequencyMax);
		}

		void Update ()
		{
				//actualizamos el tiempo para el siguiente parpadeo
				nextBlinkTime -= Time.deltaTime;

				//comprobamos si toca parpadeo
				if (nextBlinkTime < 0) {
						//parpadeamos!
						StartCoroutine (BlinkCoroutine ());

						//actualizamos el tiempo para el siguiente parpadeo
						nextBlinkTime = Random.Range (blinkFrequencyMin, blinkFrequencyMax);
				}  
		}

		private IEnumerator BlinkCoroutine ()
		{ 
				//ponemos el sprite de ojos cerrados
				SetSpritesToEyes (ClosedEye);

				//esperamos el tiempo de parpadeo
				yield return new WaitForSeconds (blinkDuration); 

				//volvemos a poner los ojos abiertos
				SetSpritesToEyes (OpenedEye);
		}

		private void SetSpritesToEyes (Sprite eyeSprite)
		{
				//cambiamos el sprite de cada ojo con el cual nos ha llegado en la llamada
				foreach (SpriteRenderer eye in eyes) {
						eye.sprite = eyeSprite;
				}
		} 
}
