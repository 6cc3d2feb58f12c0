/*
 * Plain stand-in for the Unity engine: bodies, box colliders, rays and the camera. Forces change
 * a body's velocity and are kept, not simulated; each physics step a free body drops straight
 * down onto the collider below it and rests there until code moves, releases or pushes it.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class Rigidbody : Component {
	bool kinematic;
	Vector3 bodyVelocity;
	internal bool resting;
	public bool freezeRotation;

	public bool isKinematic {
		get { return kinematic; }
		set {
			if (kinematic && !value) resting = false;
			if (value) bodyVelocity = Vector3.zero;
			kinematic = value;
		}
	}

	public Vector3 velocity { get { return bodyVelocity; } set { bodyVelocity = value; resting = false; } }

	// Unity's default force mode: a force acts for one fixed step (0.02 s) on a mass of 1. A
	// kinematic body, still from the moment it is made so, takes no force.
	public void AddForce(Vector3 force) { if (!kinematic) velocity += force * 0.02f; }
	public void AddTorque(Vector3 torque) { if (!kinematic) resting = false; }
}

public class Collider : Component {
}

public class BoxCollider : Collider {
	public Vector3 center = Vector3.zero;
	public Vector3 size = new Vector3(1, 1, 1);

	internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
	internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }
}

public class Collision {
	public GameObject gameObject { get; internal set; }
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	public Vector3 GetPoint(float distance) { return origin + direction * distance; }
}

public struct RaycastHit {
	public Collider collider;
	public Vector3 point;
	public float distance;
}

public static class Physics {
	public static bool Raycast(Ray ray, out RaycastHit hit) {
		return Raycast(ray, null, out hit);
	}

	// The nearest box the ray enters, leaving out the boxes of one hierarchy; of two at the same
	// distance the later made wins (the table lies on the ground).
	internal static bool Raycast(Ray ray, Transform ignore, out RaycastHit hit) {
		hit = new RaycastHit { distance = float.MaxValue };
		foreach (BoxCollider box in Host.All<BoxCollider>()) {
			if (ignore != null && Host.IsInside(box.transform, ignore)) continue;
			float t;
			if (Enter(ray, box.Min, box.Max, out t) && t <= hit.distance) {
				hit = new RaycastHit { collider = box, point = ray.GetPoint(t), distance = t };
			}
		}
		return hit.collider != null;
	}

	static bool Enter(Ray ray, Vector3 min, Vector3 max, out float t) {
		float near = -1e-3f, far = float.MaxValue;
		float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
		float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
		for (int i = 0; i < 3; i++) {
			if (Math.Abs(d[i]) < 1e-6f) {
				if (o[i] < lo[i] || o[i] > hi[i]) { t = 0; return false; }
				continue;
			}
			float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
		}
		// A box that the ray starts inside is left out, so a body never lands inside another.
		t = Math.Max(near, 0);
		return near <= far && near >= -1e-3f && far > 1e-3f;
	}

	// One physics step: free bodies, lowest first, drop onto whatever lies below them.
	internal static void Step() {
		List<Rigidbody> falling = Host.All<Rigidbody>().FindAll(b => !b.isKinematic && !b.resting && b.transform.parent == null);
		falling.Sort((a, b) => a.transform.position.y.CompareTo(b.transform.position.y));
		foreach (Rigidbody body in falling) {
			Transform t = body.transform;
			float bottom = 0;
			foreach (Transform part in Host.Hierarchy(t)) {
				BoxCollider own = part.GetComponent<BoxCollider>();
				if (own != null) bottom = Math.Max(bottom, t.position.y - own.Min.y);
			}
			RaycastHit hit;
			if (!Raycast(new Ray(t.position - new Vector3(0, bottom, 0), -Vector3.up), t, out hit)) continue;
			t.position = hit.point + new Vector3(0, bottom, 0);
			body.resting = true;
			Collider other = hit.collider;
			Rigidbody otherBody = null;
			for (Transform p = other.transform; p != null && otherBody == null; p = p.parent) otherBody = p.GetComponent<Rigidbody>();
			GameObject otherObject = otherBody != null ? otherBody.gameObject : other.gameObject;
			Host.Send(body.gameObject, "OnCollisionEnter", new Collision { gameObject = otherObject });
			Host.Send(otherObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject });
		}
	}
}

public class Camera : Behaviour {
	const float halfFieldOfView = 30f;

	public static Camera main {
		get {
			GameObject go = Host.scene.Find(o => o.tag == "MainCamera" && o.Alive);
			return go != null ? go.GetComponent<Camera>() : null;
		}
	}

	// A pinhole with a 60 degree vertical field of view.
	public Ray ScreenPointToRay(Vector3 position) {
		float scale = (float)Math.Tan(halfFieldOfView * Math.PI / 180) / (Screen.height * 0.5f);
		Vector3 dir = transform.forward + transform.right * ((position.x - Screen.width * 0.5f) * scale)
			+ transform.up * ((position.y - Screen.height * 0.5f) * scale);
		return new Ray(transform.position, dir);
	}

	internal Vector3 WorldToScreenPoint(Vector3 point) {
		Vector3 d = point - transform.position;
		float depth = Dot(d, transform.forward);
		float scale = (float)Math.Tan(halfFieldOfView * Math.PI / 180) / (Screen.height * 0.5f) * depth;
		return new Vector3(Screen.width * 0.5f + Dot(d, transform.right) / scale, Screen.height * 0.5f + Dot(d, transform.up) / scale, depth);
	}

	static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
}
}
