/*
 * Plain stand-in for the Unity engine: Transform, a pose relative to an optional parent.
 */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Transform : Component, IEnumerable {
	/// <summary>
	/// Local pose is an internal field here, not Unity's public localPosition and localRotation
	/// properties, so scripts can read or set it only through the world pose or parent.
	/// </summary>
	internal Vector3 localPosition = Vector3.zero;
	internal Quaternion localRotation = Quaternion.identity;
	internal Transform parentTransform;
	internal List<Transform> children = new List<Transform>();

	public Vector3 position {
		get { return parentTransform == null ? localPosition : parentTransform.rotation * localPosition + parentTransform.position; }
		set {
			localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
			// Code that moves a body wakes it.
			Rigidbody body = GetComponent<Rigidbody>();
			if (body != null) body.resting = false;
		}
	}

	public Quaternion rotation {
		get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
		set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
	}

	// Setting the parent keeps the world pose.
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			localPosition = value == null ? p : Quaternion.Inverse(value.rotation) * (p - value.position);
			localRotation = value == null ? r : Quaternion.Inverse(value.rotation) * r;
		}
	}

	public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

	public Vector3 up { get { return rotation * Vector3.up; } }
	public Vector3 right { get { return rotation * Vector3.right; } }
	public Vector3 forward { get { return rotation * Vector3.forward; } }

	public IEnumerator GetEnumerator() {
		return new List<Transform>(children).GetEnumerator();
	}
}
}
