using System.Collections;

// Runs a routine as a coroutine and tells when it has finished; StopCoroutine(IEnumerator) stops it.
public class CheckableCoroutine : IEnumerator
{
	public bool isFinish;
	IEnumerator routine;

	public CheckableCoroutine(IEnumerator routine)
	{
		this.routine = routine;
	}

	public object Current
	{
		get { return routine.Current; }
	}

	public bool MoveNext()
	{
		isFinish = !routine.MoveNext();
		return !isFinish;
	}

	public void Reset()
	{
		routine.Reset();
	}
}
