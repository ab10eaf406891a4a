// Stands in for the Unity engine's coroutines and yield instructions (UnityEngine.Coroutine, YieldInstruction,
// WaitForSeconds, WaitForEndOfFrame). A yielded IEnumerator runs nested; a yielded Coroutine or WWW is waited for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal bool m_done;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		object m_wait;
		float m_until;
		int m_frame;
		bool m_yieldedAtEnd;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
			m_stack.Push(routine);
		}

		/// <summary>True when what the coroutine last yielded lets it go on.</summary>
		internal bool Ready(bool endOfFrame)
		{
			if (m_wait is WaitForEndOfFrame)
			{
				return endOfFrame && !(m_yieldedAtEnd && m_frame == Time.frameCount);
			}
			if (endOfFrame || m_frame == Time.frameCount)
			{
				return false;
			}
			if (m_wait is WaitForSeconds)
			{
				return Time.time >= m_until;
			}
			if (m_wait is Coroutine)
			{
				return ((Coroutine)m_wait).m_done;
			}
			if (m_wait is WWW)
			{
				return ((WWW)m_wait).isDone;
			}
			// Any other yielded value only waits for the next frame here; Unity also waits out an
			// AsyncOperation or a CustomYieldInstruction.
			return true;
		}

		internal void Resume()
		{
			while (m_stack.Count > 0 && !m_done)
			{
				IEnumerator e = m_stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					Stop();
					return;
				}
				if (!more)
				{
					m_stack.Pop();
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator)
				{
					m_stack.Push((IEnumerator)y);
					continue;
				}
				m_wait = y;
				m_frame = Time.frameCount;
				m_yieldedAtEnd = PlayerLoop.s_endOfFrame;
				if (y is WaitForSeconds)
				{
					m_until = Time.time + ((WaitForSeconds)y).m_seconds;
				}
				return;
			}
			Stop();
		}

		internal void Stop()
		{
			m_done = true;
			m_owner.m_coroutines.Remove(this);
		}
	}
}
