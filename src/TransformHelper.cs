/*
 * Helpers that reset a Transform's local values and apply one layer to a whole hierarchy.
 */
using UnityEngine;

/// <summary>
/// Transform的常用操作。
/// </summary>
public static class TransformHelper {

	/// <summary>
	/// 恢复为父物体下的默认变换：位置归零、不旋转、缩放为1。
	/// </summary>
	public static void ResetTransform(this Transform tra) {
		tra.localPosition = Vector3.zero;
		tra.localRotation = Quaternion.identity;
		tra.localScale = Vector3.one;
	}

	/// <summary>
	/// 把物体及其所有子物体设到同一层，使对应层的相机能渲染它们。
	/// </summary>
	public static void SetLayer(Transform tra, int layer) {
		tra.gameObject.layer = layer;
		// Enumerating a Transform gives only its direct children, so the recursion is what reaches
		// every depth.
		foreach (Transform child in tra) {
			SetLayer(child, layer);
		}
	}
}
