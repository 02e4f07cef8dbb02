/*
 * Queues log entries, either polled from the assigned backend's native log or pushed in by
 * EnqueueEntry, and a Unity coroutine on the supplied MonoBehaviour hands them to subscribed
 * handlers. Nothing is delivered until ResetPump starts that coroutine. StopPump halts it and
 * drains the queue synchronously. Only entries whose level equals the filter reach handlers; the
 * others are consumed and dropped.
 */
using System;
using UnityEngine;

public class LogDispatcher
{
    public class LogEntry
    {
        private string message;
        private LogLevel status;

        public LogEntry(LogLevel inLevel, string inMessage)
        {
            SetMessage(inMessage);
            SetSeverity(inLevel);
        }

        private void SetMessage(string inMessage)
        {
            message = inMessage;
        }

        private void SetSeverity(LogLevel inLevel)
        {
            status = inLevel;
        }

        public string GetMessage()
        {
            return message;
        }

        public LogLevel ReadSeverity()
        {
            return status;
        }
    }

    private MonoBehaviour MB;
    private DesktopPlayerBackend mAssignedLogger;
    private System.Collections.Generic.Queue<LogEntry> mLogQueue;
    private System.Collections.IEnumerator mLogCoroutine;
    private LogLevel mLogLevel;

    private event Action<LogEntry> mLogUpdateInvoker;

    #region Enforce MonoBehaviour behaviours
    internal LogDispatcher(MonoBehaviour inConnector, DesktopPlayerBackend inAssignedLogger) 
    {
        this.MB = inConnector;
        this.mAssignedLogger = inAssignedLogger;
        this.mLogQueue = new System.Collections.Generic.Queue<LogEntry>();
    }

    /// <summary>
    /// Each pass polls at most one native message, then delivers one queued entry and loops again
    /// without yielding, so the queue empties within one frame. Only a pass that finds the queue
    /// empty yields until the next frame.
    /// </summary>
    private System.Collections.IEnumerator UpdateLogInvoker()
    {
        while (true)
        {
            LogEntry msg = GetNativeLogMessage();
            if (msg != null)
            {
                mLogQueue.Enqueue(msg);
            }

            if (mLogQueue.Count > 0)
            {
                InvokeLog();
            }
            else
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// A null or empty lmx string means there is no message. Otherwise lmy's number picks the
    /// level: 3 gives Error, 4 gives Warning, and any other value, such as 2, gives Debug.
    /// </summary>
    private LogEntry GetNativeLogMessage()
    {
        string msg = mAssignedLogger.lmx();
        if (!String.IsNullOrEmpty(msg))
        {
            int nativeStatus = mAssignedLogger.lmy();
            LogLevel status = LogLevel.Debug;

            switch (nativeStatus)
            {
                case 3:
                    status = LogLevel.Error;
                    break;
                case 4:
                    status = LogLevel.Warning;
                    break;
            }

            return new LogEntry(status, msg);
        }
        return null;
    }

    /// <summary>
    /// Delivery needs an exact level match, so with the filter at Warning an Error entry is
    /// dequeued and dropped. Callers check Count first, because Dequeue throws on an empty queue.
    /// </summary>
    private void InvokeLog()
    {
        LogEntry msg = mLogQueue.Dequeue();
        if (msg != null && msg.ReadSeverity() == mLogLevel)
        {
            if (mLogUpdateInvoker != null)
                mLogUpdateInvoker(msg);
        }
    }

    #endregion

    #region Expose the functions that we need
    internal void EnqueueEntry(LogLevel inLevel, string inMessage)
    {
        mLogQueue.Enqueue(new LogEntry(inLevel, inMessage));
    }

    /// <summary>
    /// Stopping the earlier coroutine keeps a single pump running. A fresh enumerator is made
    /// because a stopped iterator cannot restart from its beginning.
    /// </summary>
    public void ResetPump()
    {
        mLogQueue.Clear();
        if (mLogCoroutine != null)
        {
            MB.StopCoroutine(mLogCoroutine);
        }
        mLogCoroutine = UpdateLogInvoker();
        MB.StartCoroutine(mLogCoroutine);
    }

    public void StopPump()
    {
        if (mLogCoroutine != null)
        {
            MB.StopCoroutine(mLogCoroutine);
        }

        while (mLogQueue.Count > 0)
        {
            InvokeLog();
        }
    }

    public void DetachAllHandlers()
    {
        if (mLogUpdateInvoker != null)
        {
            // GetInvocationList returns a separate array, so removing handlers inside the loop
            // does not disturb the iteration, and the event ends up null.
            foreach (Action<LogEntry> handler in mLogUpdateInvoker.GetInvocationList())
            {
                mLogUpdateInvoker -= handler;
            }
        }
    }


    #endregion

    #region Mirror general behaviour
    public void AttachEntryHandler(Action<LogEntry> value)
    {
        mLogUpdateInvoker += value;
    }

    public void DetachEntryHandler(Action<LogEntry> value)
    {
        if (mLogUpdateInvoker != null)
            mLogUpdateInvoker -= value;
    }

    #endregion
    #region Unsupported Functionalities
    #region Logging State Property
    /// <summary>
    /// Never assigned in this class, so ReadStatusText returns an empty string.
    /// </summary>
    private string mLogName = string.Empty;
    public string ReadStatusText()
    {
        return mLogName;
    }
    #endregion

    #region LogLevel Property
    public LogLevel ReadFilter()
    {
        return mLogLevel;
    }

    public void ApplyFilter(LogLevel inLevel)
    {
        mLogLevel = inLevel;
    }
    #endregion
    #endregion
}
