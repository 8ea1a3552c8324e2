/*
 * Spawns a ufo prefab at intervals at one of four child points named start1 to start4, adds a
 * small random offset, aims it at target and pushes it with a force. Start must first find those
 * child points, and Update uses them each time the interval passes. The ufo is destroyed after 5
 * seconds, and its appear particle after 1.
 */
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

	/// <summary>
	/// Running total of seconds; lastAppear holds its value at the last spawn.
	/// </summary>
	private float lastAppearCount;

	private float lastAppear;

	private int lastChoice;

	private Vector3 positionToLook;

	private Vector3 directionToLook;

	private Transform positionStart1;

	private Transform positionStart2;

	private Transform positionStart3;

	private Transform positionStart4;

	/// <summary>
	/// Force multiplier, raised on Android devices; the cast truncates 4.3 to 4.
	/// </summary>
	private int realUfoSpeed = 2;

	public virtual void Start()
	{
		positionStart1 = transform.Find("start1");
		positionStart2 = transform.Find("start2");
		positionStart3 = transform.Find("start3");
		positionStart4 = transform.Find("start4");
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
		{
			realUfoSpeed = (int)4.3f;
		}
	}

	public virtual void Update()
	{
		lastAppearCount += Time.deltaTime;
		// Both fields start at 0, so the first ufo appears once appearSpeed seconds have passed,
		// 1000 by default.
		if (lastAppearCount - lastAppear >= appearSpeed)
		{
			lastAppear = lastAppearCount;
			Transform spawnPoint = new GameObject().transform;
			// Yields 0 to 3; a repeat of the last pick steps to the next point, wrapping 3 to 0,
			// so lastChoice starting at 0 keeps the first spawn off start1.
			int choice = UnityEngine.Random.Range(0, 4);
			if (choice == lastChoice)
			{
				choice = lastChoice + 1;
				if (choice > 3)
				{
					choice = 0;
				}
			}
			lastChoice = choice;
			if (choice == 0)
			{
				Vector3 position = spawnPoint.position;
				position.x = positionStart1.position.x;
				spawnPoint.position = position;
				position = spawnPoint.position;
				position.y = positionStart1.position.y;
				spawnPoint.position = position;
				position = spawnPoint.position;
				position.z = positionStart1.position.z;
				spawnPoint.position = position;
			}
			else if (choice == 1)
			{
				Vector3 position = spawnPoint.position;
				position.x = positionStart2.position.x;
				spawnPoint.position = position;
				position = spawnPoint.position;
				position.y = positionStart2.position.y;
				spawnPoint.position = position;
				position = spawnPoint.position;
				position.z = positionStart2.position.z;
				spawnPoint.position = position;
			}
			else if (choice == 2)
			{
				Vector3 position = spawnPoint.position;
				position.x = positionStart3.position.x;
				spawnPoint.position = position;
				position = spawnPoint.position;
				position.y = positionStart3.position.y;
				spawnPoint.position = position;
				position = spawnPoint.position;
				position.z = positionStart3.position.z;
				spawnPoint.position = position;
			}
			else
			{
				Vector3 position = spawnPoint.position;
				position.x = positionStart4.position.x;
				spawnPoint.position = position;
				position = spawnPoint.position;
				position.y = positionStart4.position.y;
				spawnPoint.position = position;
				position = spawnPoint.position;
				position.z = positionStart4.position.z;
				spawnPoint.position = position;
			}
			// Offsets lie between 0 and offsetPosition, so they only shift toward positive x and
			// z.
			float offsetX = UnityEngine.Random.Range(0f, offsetPosition);
			float offsetZ = UnityEngine.Random.Range(0f, offsetPosition);
			Vector3 offsetPoint = spawnPoint.position;
			offsetPoint.x = spawnPoint.position.x + offsetX;
			spawnPoint.position = offsetPoint;
			offsetPoint = spawnPoint.position;
			offsetPoint.z = spawnPoint.position.z + offsetZ;
			spawnPoint.position = offsetPoint;
			// Taken after the offset, so each ufo faces target from its actual spawn spot.
			directionToLook = target.transform.position - spawnPoint.position;
			spawnPoint.rotation = Quaternion.LookRotation(directionToLook);
			GameObject newUfo = (GameObject)Instantiate(ufo, spawnPoint.position, spawnPoint.rotation);
			GameObject particle = (GameObject)Instantiate(appearParticle, spawnPoint.position, Quaternion.identity);
			// Scaled by the frame time, so the push varies with frame rate.
			newUfo.rigidbody.AddForce(spawnPoint.forward * realUfoSpeed * Time.deltaTime);
			Destroy(particle, 1f);
			Destroy(newUfo, 5f);
			// Only the temporary spawn transform is removed here; the ufo and particle keep their
			// own timers.
			Destroy(spawnPoint.gameObject);
		}
	}
}
