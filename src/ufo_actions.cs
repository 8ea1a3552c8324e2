using System;
using UnityEngine;

[Serializable]
public class ufo_actions : MonoBehaviour
{
	public GameObject ufo;

	public GameObject appearParticle;

	public GameObject target;

	public int ufoSpeed = 5;

	public float appearSpeed = 1000f;

	public float offsetPosition = 1f;

	private float lastAppearCount;

	private float lastAppear;

	private int lastChoice;

	private Vector3 positionToLook;

	private Vector3 directionToLook;

	private Transform positionStart1;

	private Transform positionStart2;

	private Transform positionStart3;

	private Transform positionStart4;

	private int realUfoSpeed = 2;

	public virtual void Start()
	{
		float num = 4.3f;
		positionStart1 = transform.Find("start1");
		positionStart2 = transform.Find("start2");
		positionStart3 = transform.Find("start3");
		positionStart4 = transform.Find("start4");
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
		{
			realUfoSpeed = (int)num;
		}
	}

	public virtual void Update()
	{
		lastAppearCount += Time.deltaTime;
		if (!(lastAppearCount - lastAppear < appearSpeed))
		{
			lastAppear = lastAppearCount;
			Transform transform = new GameObject().transform;
			int num = UnityEngine.Random.Range(0, 4);
			if (num == lastChoice)
			{
				num = lastChoice + 1;
				if (num > 3)
				{
					num = 0;
				}
			}
			lastChoice = num;
			int num2 = num;
			float num3;
			float num4;
			GameObject gameObject;
			GameObject gameObject2;
			if (num2 == 0)
			{
				float x = positionStart1.position.x;
				Vector3 position = transform.position;
				position.x = x;
				transform.position = position;
				float y = positionStart1.position.y;
				Vector3 position2 = transform.position;
				position2.y = y;
				transform.position = position2;
				float z = positionStart1.position.z;
				Vector3 position3 = transform.position;
				position3.z = z;
				transform.position = position3;
			}
			else if (num2 == 1)
			{
				float x2 = positionStart2.position.x;
				Vector3 position4 = transform.position;
				position4.x = x2;
				transform.position = position4;
				float y2 = positionStart2.position.y;
				Vector3 position5 = transform.position;
				position5.y = y2;
				transform.position = position5;
				float z2 = positionStart2.position.z;
				Vector3 position6 = transform.position;
				position6.z = z2;
				transform.position = position6;
			}
			else if (num2 == 2)
			{
				float x3 = positionStart3.position.x;
				Vector3 position7 = transform.position;
				position7.x = x3;
				transform.position = position7;
				float y3 = positionStart3.position.y;
				Vector3 position8 = transform.position;
				position8.y = y3;
				transform.position = position8;
				float z3 = positionStart3.position.z;
				Vector3 position9 = transform.position;
				position9.z = z3;
				transform.position = position9;
			}
			else
			{
				float x4 = positionStart4.position.x;
				Vector3 position10 = transform.position;
				position10.x = x4;
				transform.position = position10;
				float y4 = positionStart4.position.y;
				Vector3 position11 = transform.position;
				position11.y = y4;
				transform.position = position11;
				float z4 = positionStart4.position.z;
				Vector3 position12 = transform.position;
				position12.z = z4;
				transform.position = position12;
			}
			num3 = UnityEngine.Random.Range(0f, offsetPosition);
			num4 = UnityEngine.Random.Range(0f, offsetPosition);
			float x5 = transform.position.x + num3;
			Vector3 position13 = transform.position;
			position13.x = x5;
			transform.position = position13;
			float z5 = transform.position.z + num4;
			Vector3 position14 = transform.position;
			position14.z = z5;
			transform.position = position14;
			directionToLook = target.transform.position - transform.position;
			transform.rotation = Quaternion.LookRotation(directionToLook);
			gameObject = (GameObject)UnityEngine.Object.Instantiate(ufo, transform.position, transform.rotation);
			gameObject2 = (GameObject)UnityEngine.Object.Instantiate(appearParticle, transform.position, Quaternion.identity);
			gameObject.rigidbody.AddForce(transform.forward * (float)realUfoSpeed * Time.deltaTime);
			UnityEngine.Object.Destroy(gameObject2, 1f);
			UnityEngine.Object.Destroy(gameObject, 5f);
			UnityEngine.Object.Destroy(transform.gameObject);
		}
	}
}
