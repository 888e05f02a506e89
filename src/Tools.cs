using UnityEngine;

public static class Tools {
	/// <summary>
	/// The screen size the inspector's rects are given for.
	/// </summary>
	public const float DesignWidth = 640;
	public const float DesignHeight = 960;
	
	public static bool RandomBool
	{
		get { return Random.Range(0, 2) == 0; }
	}
	
	public static Vector3 GetScaledMeshSize(GameObject gameObject)
	{
		return Vector3.Scale(gameObject.GetComponent<MeshFilter>().mesh.bounds.size, gameObject.transform.localScale);
	}
	
	public static Rect ScaleRect(Rect rect, bool stretchWidth = true, bool stretchHeight = true)
	{
		return ScaledRect(rect.x, rect.y, rect.width, rect.height, stretchWidth, stretchHeight);
	}
	
	/// <summary>
	/// From the design size to the screen: a stretched axis follows the screen's own ratio on it,
	/// the other keeps the uniform scale of ScaleScalar.
	/// </summary>
	public static Rect ScaledRect(float x, float y, float width, float height, bool stretchWidth = true, bool stretchHeight = true)
	{
		float scaleX = stretchWidth ? Screen.width / DesignWidth : ScaleScalar(1);
		float scaleY = stretchHeight ? Screen.height / DesignHeight : ScaleScalar(1);
		return new Rect(x * scaleX, y * scaleY, width * scaleX, height * scaleY);
	}
	
	public static float ScaleScalar(float value)
	{
		return value * Mathf.Min(Screen.width / DesignWidth, Screen.height / DesignHeight);
	}
}
