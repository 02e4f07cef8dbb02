using System;
using System.Collections;

/// <summary>
/// A coroutine whose steps are made the first time it is moved, from the arguments its fields hold.
/// </summary>
public abstract class LazyRoutine : IEnumerator
{
    private IEnumerator steps;

    public object Current
    {
        get { return steps == null ? null : steps.Current; }
    }

    public bool MoveNext()
    {
        if (steps == null)
        {
            steps = Steps();
        }
        return steps.MoveNext();
    }

    public void Reset()
    {
        throw new NotSupportedException();
    }

    protected abstract IEnumerator Steps();
}
