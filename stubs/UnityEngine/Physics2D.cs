// Stand-in for Unity's 2D physics step (run by the engine after FixedUpdate, as Unity's Physics2D is), plain: each
// Rigidbody2D moves by its velocity and gravity; each active Collider2D is a circle at its transform. When two start
// to overlap, OnTriggerEnter2D(other) goes to each side's object and to its Rigidbody2D's object when that is another
// one; OnTriggerStay2D while they overlap.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Physics2D
	{
		static readonly Vector2 gravity = new Vector2(0f, -9.81f);
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			var colliders = new List<Collider2D>();
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.live)
					foreach (Component c in go.components.ToArray())
						if (c is Collider2D && !c.destroyed) colliders.Add((Collider2D)c);
						else if (c is Rigidbody2D && !c.destroyed)
						{
							var body = (Rigidbody2D)c;
							body.velocity = body.velocity + gravity * (body.gravityScale * dt);
							go.transform.position = go.transform.position + (Vector3)(body.velocity * dt);
						}
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (!a.gameObject.live || !b.gameObject.live) continue;
					Vector3 d = a.transform.position - b.transform.position;
					float r = a.radius + b.radius;
					if (d.x * d.x + d.y * d.y > r * r) continue;
					now.Add((a, b));
					string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					Send(a, b, message);
					Send(b, a, message);
				}
			touching = now;
		}

		static void Send(Collider2D to, Collider2D other, string message)
		{
			GameObject go = to.gameObject;
			Rigidbody2D body = go.GetComponentInParent<Rigidbody2D>();
			go.Send(message, other);
			if (body != null && body.gameObject != go) body.gameObject.Send(message, other);
		}
	}
}
