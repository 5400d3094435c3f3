using UnityEngine;

/// <summary>
/// A damage number that adds up later hits until it expires, a second after it appears.
/// </summary>
public class AccumulatedNumber : MonoBehaviour
{
	const float Lifetime = 1;
	float value;
	float expiresAt;

	void Awake()
	{
		expiresAt = Time.time + Lifetime;
	}

	void Update()
	{
		if (IsExpired())
		{
			Destroy(gameObject);
		}
	}

	public bool IsExpired()
	{
		return Time.time >= expiresAt;
	}

	public void Add(float damage)
	{
		value += damage;
		GetComponent<UILabel>().text = value.ToString("0");
	}

	public void UpdatePosition(Vector3 position)
	{
		transform.position = position;
	}
}
