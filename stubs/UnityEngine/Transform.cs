// Stand-in for UnityEngine.Transform (Unity engine): the hierarchy (parent, children, sibling order) and the local
// position/rotation/scale; world position and rotation are composed through the parents as Unity does.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.ToLocal(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>
		/// Internal in this stub, while Unity exposes lossyScale publicly.
		/// </summary>
		internal Vector3 lossyScale
		{
			get
			{
				if (_parent == null) return localScale;
				Vector3 p = _parent.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		// A point in this transform's space, in world space (and back).
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			return _parent == null ? v : _parent.TransformPoint(v);
		}

		internal Vector3 ToLocal(Vector3 w)
		{
			Vector3 v = Quaternion.Inverse(localRotation) * ((_parent == null ? w : _parent.ToLocal(w)) - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == _parent) return;
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			Engine.Change(gameObject, () => Link(parent));
			if (!worldPositionStays) return;
			position = p;
			rotation = r;
			Vector3 ps = parent == null ? new Vector3(1f, 1f, 1f) : parent.lossyScale;
			localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
		}

		// Changes the parent, nothing else.
		internal void Link(Transform parent)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = parent;
			if (parent != null) parent.children.Add(this);
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children)
					if (c._gameObject._name == part)
					{
						found = c;
						break;
					}
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public int GetSiblingIndex()
		{
			// Any root transform reports 0 here, where Unity gives its index among the scene's
			// root objects.
			return _parent == null ? 0 : _parent.children.IndexOf(this);
		}

		public void SetAsFirstSibling()
		{
			// A root transform is left where it is, whereas Unity moves it within the scene's root
			// order.
			if (_parent == null) return;
			_parent.children.Remove(this);
			_parent.children.Insert(0, this);
		}

		public void SetAsLastSibling()
		{
			if (_parent == null) return;
			_parent.children.Remove(this);
			_parent.children.Add(this);
		}
	}
}
