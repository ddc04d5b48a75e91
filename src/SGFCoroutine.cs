using System.Collections;
using UnityEngine;

/// <summary>
/// A routine run by the engine through RenneVel.StartSGFCoroutine, with the engine's handle.
/// </summary>
public class SGFCoroutine
{
	protected IEnumerator routine;

	public Coroutine Coroutine { get; set; }

	public SGFCoroutine(IEnumerator routine)
	{
		this.routine = routine;
	}

	/// <summary>
	/// Runs the routine to its end, passing each of its yields on to the engine.
	/// </summary>
	public virtual IEnumerator Run()
	{
		while (routine.MoveNext())
			yield return routine.Current;
	}
}

/// <summary>
/// Like SGFCoroutine, but a T that the routine yields is kept as its result instead of being passed on.
/// </summary>
public class SGFCoroutine<T> : SGFCoroutine
{
	public T Value { get; private set; }

	public SGFCoroutine(IEnumerator routine) : base(routine)
	{
	}

	public override IEnumerator Run()
	{
		while (routine.MoveNext())
		{
			if (routine.Current is T)
				Value = (T)routine.Current;
			else
				yield return routine.Current;
		}
	}
}
