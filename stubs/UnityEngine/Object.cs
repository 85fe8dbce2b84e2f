// Stand-in for the Unity engine's Object: names, Destroy/Instantiate/DontDestroyOnLoad,
// and Unity's rule that a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name; }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : (other == null && destroyed); }
		public override int GetHashCode() { return GetInstanceID(); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) && IsNull(b) || (!IsNull(a) && ReferenceEquals(a, b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineLoop.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Unity honours this only for root objects and warns otherwise, but this stub marks
			// the root of whatever object it is given.
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in EngineLoop.LiveObjects())
			{
				// Inactive objects are not skipped here, unlike Unity's FindObjectOfType, which
				// ignores inactive objects.
				T c = go.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in EngineLoop.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (go is T) found.Add(go as T);
				else found.AddRange(go.GetComponents<T>());
			}
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = (T)Clone(original, null);
			GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
			// Awake has already run inside Clone, so it sees the source's pose, whereas Unity
			// places the copy before Awake.
			if (go != null) { go.transform.position = position; go.transform.rotation = rotation; }
			return copy;
		}

		static Object Clone(Object original, Transform parent)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object plain = (Object)original.MemberwiseClone();
				plain.name = original.name + "(Clone)";
				return plain;
			}
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values) Remap(o, map);
			if (parent != null) copy.transform.SetParent(parent, false);
			copy.AwakeHierarchy();
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, true);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			foreach (Component c in source.components)
			{
				Component cc;
				// MemberwiseClone copies every field, including private non-serialized ones, while
				// Unity's Instantiate copies only serialized fields.
				if (c is Transform) { cc = copy.transform; ((Transform)cc).CopyPose((Transform)c); }
				else { cc = (Component)c.MemberwiseClone(); cc.ResetEngineState(copy); copy.components.Add(cc); }
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children.ToArray())
			{
				GameObject cc = CopyHierarchy(child.gameObject, map);
				cc.transform.parentTransform = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}

		static void Remap(Object o, Dictionary<Object, Object> map)
		{
			if (o is Transform) return;
			for (Type t = o.GetType(); t != typeof(Object) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					if (v is Object && map.TryGetValue((Object)v, out Object mapped)) f.SetValue(o, mapped);
					else if (v is Object[] arr && Array.Exists(arr, e => e != null && map.ContainsKey(e)))
					{
						Array copy = (Array)arr.Clone();
						for (int i = 0; i < arr.Length; i++) if (arr[i] != null && map.TryGetValue(arr[i], out Object m)) copy.SetValue(m, i);
						f.SetValue(o, copy);
					}
				}
			}
		}
	}
}
