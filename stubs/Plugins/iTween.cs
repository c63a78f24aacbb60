// Stand-in for iTween: Hash, MoveTo, ValueTo and Stop, as real tweens over frames that call
// back by message (onupdate with the value, oncomplete at the end).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable m_args;
	bool m_move, m_local;
	Vector3 m_from, m_to;
	float m_fromValue, m_toValue, m_time, m_elapsed, m_delay;
	bool m_realtime, m_linear;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}

	static float F(Hashtable h, string key, float d) { return h.Contains(key) ? System.Convert.ToSingle(h[key]) : d; }

	static iTween Launch(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.m_args = args;
		t.m_time = F(args, "time", 1);
		t.m_delay = F(args, "delay", 0);
		t.m_realtime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		t.m_linear = args.Contains("easetype") && args["easetype"].ToString().ToLowerInvariant() == "linear";
		return t;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args);
		t.m_move = true;
		t.m_local = args.Contains("islocal") && (bool)args["islocal"];
		Vector3 p = t.m_local ? target.transform.localPosition : target.transform.position;
		t.m_from = p;
		if (args.Contains("position")) p = args["position"] is Transform ? ((Transform)args["position"]).position : (Vector3)args["position"];
		p.x = F(args, "x", p.x); p.y = F(args, "y", p.y); p.z = F(args, "z", p.z);
		t.m_to = p;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args);
		// Only numbers are taken here: a Vector3, Color or Rect from or to, which iTween's ValueTo
		// accepts, makes Convert.ToSingle throw.
		t.m_fromValue = F(args, "from", 0);
		t.m_toValue = F(args, "to", 0);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
	}

	void Update()
	{
		if (m_args == null) return;
		float dt = m_realtime ? Engine.FrameStep : Time.deltaTime;
		if (m_delay > 0) { m_delay -= dt; return; }
		m_elapsed += dt;
		float f = m_time > 0 ? Mathf.Clamp01(m_elapsed / m_time) : 1;
		// Only two curves: linear, and for any other easetype the exponential ease-out that iTween
		// uses by default, so iTween's other named curves are not followed.
		float e = m_linear || f >= 1 ? f : 1 - Mathf.Pow(2, -10 * f);
		if (m_move)
		{
			Vector3 p = Vector3.Lerp(m_from, m_to, e);
			if (m_local) transform.localPosition = p; else transform.position = p;
		}
		else Callback("onupdate", Mathf.Lerp(m_fromValue, m_toValue, e));
		if (f >= 1)
		{
			Hashtable args = m_args;
			m_args = null;
			Destroy(this);
			if (args.Contains("oncomplete"))
			{
				GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				target.SendMessage((string)args["oncomplete"], args.Contains("oncompleteparams") ? args["oncompleteparams"] : null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void Callback(string key, object value)
	{
		if (!m_args.Contains(key)) return;
		GameObject target = m_args.Contains(key + "target") ? (GameObject)m_args[key + "target"] : gameObject;
		target.SendMessage((string)m_args[key], value, SendMessageOptions.DontRequireReceiver);
	}
}
