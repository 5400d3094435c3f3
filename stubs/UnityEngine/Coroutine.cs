// Unity engine stand-in: a running coroutine. It resumes each frame once what it waits on is done:
// null, WaitForSeconds in game time, a WWW, or a nested coroutine or IEnumerator.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingOn;
		float resumeAt;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool Ready
		{
			get
			{
				var www = waitingOn as WWW;
				var nested = waitingOn as Coroutine;
				return waitingOn is WaitForSeconds ? Time.time >= resumeAt : www != null ? www.isDone : nested == null || nested.done;
			}
		}

		internal void Step()
		{
			while (!done)
			{
				if (!owner || !owner.gameObject.activeInHierarchy || stack.Count == 0)
				{
					done = true;
					return;
				}
				var top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					// As in Unity, a failing coroutine is logged and stops.
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!moved)
				{
					stack.Pop();
					continue;
				}
				var nested = top.Current as IEnumerator;
				if (nested != null)
				{
					stack.Push(nested);
					continue;
				}
				waitingOn = top.Current;
				var wait = waitingOn as WaitForSeconds;
				if (wait != null)
				{
					resumeAt = Time.time + wait.seconds;
				}
				return;
			}
		}
	}
}
