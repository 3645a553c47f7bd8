/*
 * Bobs the object around a stored local position. Each axis advances its own angle by speed times
 * frame time, then offsets from the start by radius times sine (x) or cosine (y), multiplied by a
 * random sign. z is left unchanged.
 */
using UnityEngine;

public class Floating : MonoBehaviour
{
	Vector3				startPosition;

	public float		radiusX = 0, floatSpeedX = 0;
	public float		radiusY = 0.02f, floatSpeedY = 2.5f;


	float				angleX = 0, angleY = 0;
	float				sign = 0;

	public bool floatingEnabled =true;
	

	void Start ()
	{
		// Random sign and phase keep several instances from moving in step.
		sign = Random.Range(0, 2) == 1 ? -1 : 1;

		if (radiusX != 0)
			angleX = Random.Range(0.0f, 2.0f);

		if (radiusY != 0)
			angleY = Random.Range(0.0f, 2.0f);

		UpdateStartPosition();
	}

	public void FlipSign()
	{
		sign *= (-1.0f);
	}

	public void UpdateStartPosition()
	{
		startPosition = transform.localPosition;
	}

	void Update()
	{
		if(!floatingEnabled) return;

		float fspeedX = floatSpeedX;
		float fspeedY = floatSpeedY;

		// Time.deltaTime is scaled, so at exactly half time scale the speeds double to keep the
		// real-time bobbing rate.
		if (Time.timeScale == 0.5f)
		{
			fspeedX *= 2;
			fspeedY *= 2;
		}

		float offsetX = 0, offsetY = 0;

		// A zero speed leaves that axis's offset at zero, so the axis stays at its start value.
		if (fspeedX != 0)
		{
			angleX += (fspeedX * Time.deltaTime);
			offsetX = (radiusX * Mathf.Sin(angleX));
		}

		if (fspeedY != 0)
		{
			angleY += (fspeedY * Time.deltaTime);
			offsetY = (radiusY * Mathf.Cos(angleY));
		}


		Vector3 position = transform.localPosition;

		position.y = (startPosition.y + (offsetY * sign));
		position.x = (startPosition.x + (offsetX * sign));

		transform.localPosition = position;
	}
}
