/*
 * Each time the camera culls, replaces its near clip plane with a horizontal plane through plane's
 * position, so geometry on one side of it is cut away, as a reflection camera needs.
 */
using System;

[Serializable]
public class ObliqueNear : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform plane;

	public virtual UnityEngine.Matrix4x4 CalculateObliqueMatrix(UnityEngine.Matrix4x4 projection, UnityEngine.Vector4 clipPlane)
	{
		UnityEngine.Vector4 corner = projection.inverse * new UnityEngine.Vector4(UnityEngine.Mathf.Sign(clipPlane.x), UnityEngine.Mathf.Sign(clipPlane.y), 1f, 1f);
		// Scaling the plane so that its dot with that far corner equals 2 keeps that corner inside
		// the clip volume once the row is rewritten.
		UnityEngine.Vector4 scaledPlane = clipPlane * (2f / UnityEngine.Vector4.Dot(clipPlane, corner));
		// In Unity's column-major storage, indices 2, 6, 10 and 14 form the third row, which
		// becomes the plane minus the fourth row.
		projection[2] = scaledPlane.x - projection[3];
		projection[6] = scaledPlane.y - projection[7];
		projection[10] = scaledPlane.z - projection[11];
		projection[14] = scaledPlane.w - projection[15];
		return projection;
	}

	public virtual void OnPreCull()
	{
		GetComponent<UnityEngine.Camera>().ResetProjectionMatrix();
		UnityEngine.Matrix4x4 projectionMatrix = GetComponent<UnityEngine.Camera>().projectionMatrix;
		UnityEngine.Matrix4x4 worldToCameraMatrix = GetComponent<UnityEngine.Camera>().worldToCameraMatrix;
		UnityEngine.Vector3 planePosition = worldToCameraMatrix.MultiplyPoint(plane.position);
		UnityEngine.Vector3 normal = worldToCameraMatrix.MultiplyVector(-UnityEngine.Vector3.up);
		normal.Normalize();
		UnityEngine.Vector4 clipPlane = normal;
		// Setting w to -dot(n, p) puts the plane through plane's position; plane's rotation is
		// ignored, since the normal is always world down.
		clipPlane.w = -UnityEngine.Vector3.Dot(normal, planePosition);
		GetComponent<UnityEngine.Camera>().projectionMatrix = CalculateObliqueMatrix(projectionMatrix, clipPlane);
	}
}
