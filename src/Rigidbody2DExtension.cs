/*
 * Extension methods that push a Rigidbody2D away from a point, in the manner of the 3D
 * AddExplosionForce.
 */
using UnityEngine;

public static class Rigidbody2DExtension
{
	public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius)
	{
		// The force is explosionForce along the normalized direction from the point to the body,
		// whatever the distance.
		var dir = (body.transform.position - explosionPosition);
		Debug.Log("dir方向"+dir);

        body.AddForce(dir.normalized * explosionForce); //根据方向增加力

    }

	public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier)
	{
		var dir = (body.transform.position - explosionPosition);
		// Falls off linearly from 1 at the centre to 0 at explosionRadius. For example, at radius
		// 10 and distance 4 it is 0.6, so the push is 0.6 times explosionForce.
		float wearoff =  1 - (dir.magnitude / explosionRadius);
		Vector3 baseForce = dir.normalized * explosionForce * wearoff;
		body.AddForce(baseForce);

		// The upward push does not depend on distance. With upliftModifier 2 and radius 10 it is
		// 0.8 times explosionForce.
		float upliftWearoff = 1 - upliftModifier / explosionRadius;
		Vector3 upliftForce = Vector2.up * explosionForce * upliftWearoff;
		body.AddForce(upliftForce);
    }





}
