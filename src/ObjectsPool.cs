using UnityEngine;
using System;
using System.Collections.Generic;

public class ObjectsPool : MonoBehaviour {
	[Serializable]
	public class PoolElement
	{
		public Transform obj;
		public int count;
	}
	
	// Clones of each prefab, in the order Push hands them out.
	private Dictionary<Transform, Queue<Transform>> clones = new Dictionary<Transform, Queue<Transform>>();
	
	public static ObjectsPool Instance { get; private set; }
	
	void Awake()
	{
		Instance = this;
	}
	
	/// <summary>
	/// Makes count inactive clones of the element's prefab.
	/// </summary>
	public void AddPoolElement(PoolElement element)
	{
		var queue = new Queue<Transform>();
		for (int i = 0; i != element.count; i++)
		{
			var clone = ((GameObject)Instantiate(element.obj.gameObject, Vector3.zero, Quaternion.identity)).transform;
			clone.parent = transform;
			clone.gameObject.SetActiveRecursively(false);
			queue.Enqueue(clone);
		}
		clones[element.obj] = queue;
	}
	
	/// <summary>
	/// Hands out the next clone of the prefab, active; when all are out, the one out longest.
	/// </summary>
	public static Transform Push(Transform prefab)
	{
		var queue = Instance.clones[prefab];
		var clone = queue.Dequeue();
		queue.Enqueue(clone);
		clone.gameObject.SetActiveRecursively(true);
		return clone;
	}
	
	/// <summary>
	/// Takes every clone back, inactive, under the pool.
	/// </summary>
	public void Restart()
	{
		foreach (var queue in clones.Values)
		{
			foreach (var clone in queue)
			{
				clone.parent = transform;
				clone.gameObject.SetActiveRecursively(false);
			}
		}
	}
}
