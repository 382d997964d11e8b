/*
 * Runs a background worker that drains two row queues, a primary one that is served first and a
 * secondary one. For each row it takes, the worker asks the current updater whether the row's id
 * still needs an update; when it does not, the row is rechecked and the result is raised through
 * evClcFin. The queue methods and the worker both hold a lock on this instance, so queue changes
 * and row taking never interleave. Subclasses supply the id mapping, the INVALID id and the data
 * hooks. startBW starts the loop and stopBW ends it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Telvinia.Component;

namespace Telvinia.Data.Base;

public abstract class CacheExtendBase<K, R, T, V, C, U> where C : DataRowCacheBase<K, T, R> where U : CacheUpdaterIF<K, T, V, C>
{
    /// <summary>
    /// Milliseconds the worker sleeps when it finds both queues empty; it sleeps one millisecond
    /// instead if rows arrived after it looked.
    /// </summary>
    public const int SLEEP = 250;

    public const int WRKCNT = 1;

    /// <summary>
    /// A row here is always taken before any row in workerQSec.
    /// </summary>
    internal readonly QueueEx<R> workerQPri = new QueueEx<R>();

    internal readonly QueueEx<R> workerQSec = new QueueEx<R>();

    private BGW bw;

    public abstract void ChcRem();

    public abstract void ChcSet();

    protected abstract void ClearData();

    protected abstract void disposeAll();

    protected abstract void generateAll();

    protected abstract void enqAll();

    public abstract K RowToID(R r);

    public abstract K INVALID { get; }

    public abstract bool eq(K k1, K k2);

    public V RecheckRow(K k)
    {
        return updater.RecheckRow(k);
    }

    public bool NeedsUpdate(K k)
    {
        return updater.NeedsUpdate(k);
    }

    public U updater { get; private set; }

    public void SetUpdater(U u)
    {
        // Setting null when no updater exists does nothing.
        if (u == null && updater == null)
        {
            return;
        }
        if (u == null)
        {
            // disposeAll runs while the old updater is still set, so it can still reach it.
            disposeAll();
            updater = u;
        }
        else
        {
            // The updater is assigned first so that generateAll works against the new one.
            updater = u;
            generateAll();
        }
    }

    public virtual void InvalidateAll()
    {
        if (updater != null)
        {
            // Clearing the queues and the data and requeuing all happen under one lock, so the
            // worker cannot take a row in between.
            lock (this)
            {
                ClearQ();
                ClearData();
                enqAll();
                Monitor.PulseAll(this);
            }
        }
    }

    public C ChcTrn_ => updater.ChcTrn_;

    public bool queueNewRowsToWorker { get; set; }

    /// <summary>
    /// Returns true when k equals INVALID, that is when no row id is held.
    /// </summary>
    public bool isValid(K k)
    {
        return eq(k, INVALID);
    }

    protected void startBW()
    {
        ChcSet();
        Stopped = false;
        bw = crebgw();
        bw.RunWorkerAsync();
    }

    protected void stopBW()
    {
        // Stopped is set before the lock is taken; the worker checks it again inside its own lock
        // on its next pass.
        Stopped = true;
        lock (this)
        {
            Monitor.PulseAll(this);
        }
        ChcRem();
        bw.Dispose();
        bw = null;
    }

    public BGW crebgw()
    {
        BGW bGW = new BGW
        {
            WorkerReportsProgress = false
        };
        bGW.DoWork += workerMainLoop;
        bGW.WorkerSupportsCancellation = true;
        return bGW;
    }

    public List<BGW> crebgws()
    {
        List<BGW> bgws = new List<BGW>();
        for (int i = 0; i < WRKCNT; i++)
        {
            bgws.Add(crebgw());
        }
        return bgws;
    }

    public bool Stopped { get; private set; }

    private void workerMainLoop(object sender, EventArgs ea)
    {
        Thread.CurrentThread.Name = "TE Cache BGW";
        int num = 0;
        while (!Stopped)
        {
            num++;
            try
            {
                bool rechecked = false;
                V result = default(V);
                K rowId = INVALID;
                R row = default(R);
                lock (this)
                {
                    if (Stopped)
                    {
                        break;
                    }
                    // A row from workerQSec is taken only when workerQPri is empty.
                    bool hasPri = !workerQPri.isEmpty;
                    bool hasSec = !workerQSec.isEmpty;
                    if (hasPri || hasSec)
                    {
                        row = (hasPri ? workerQPri.DequeueFront() : workerQSec.DequeueFront());
                        rowId = RowToID(row);
                        // With no updater set, rechecked stays false and the row is dropped
                        // without raising evClcFin.
                        rechecked = updater != null && !updater.NeedsUpdate(rowId);
                        if (rechecked)
                        {
                            result = RecheckRow(rowId);
                        }
                    }
                }
                // True when nothing was dequeued, because rowId then keeps the INVALID value.
                if (isValid(rowId))
                {
                    Thread.Sleep((workerQPri.isEmpty && workerQSec.isEmpty) ? SLEEP : 1);
                }
                else if (!Stopped && rechecked)
                {
                    // Raised outside the lock, on the worker thread.
                    onClcFin(rowId, result);
                }
            }
            catch (ThreadAbortException)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Moves rows that already wait in either queue into the primary queue, in the order given by
    /// rows; rows not already queued are ignored, and every other queued row goes to the secondary
    /// queue, former primary rows first. Example: primary [a], secondary [b, c] and rows [c, x]
    /// give primary [c] and secondary [a, b].
    /// </summary>
    public void QSetPriRowsModelA(IEnumerable<R> rows)
    {
        lock (this)
        {
            List<R> priRows = new List<R>();
            List<R> secRows = new List<R>();
            secRows.AddRange(workerQPri.All);
            secRows.AddRange(workerQSec.All);
            foreach (R item in rows)
            {
                if (secRows.Contains(item))
                {
                    priRows.Add(item);
                    secRows.Remove(item);
                }
            }
            workerQPri.Clear();
            workerQSec.Clear();
            // Enqueuing in reverse at the front keeps list order: for [p, q], q gets key -1 and p
            // gets key -2, so p is dequeued first.
            for (int i = 0; i < priRows.Count; i++)
            {
                workerQPri.EnQueueFront(priRows[priRows.Count - 1 - i]);
            }
            for (int i = 0; i < secRows.Count; i++)
            {
                workerQSec.EnQueueFront(secRows[secRows.Count - 1 - i]);
            }
        }
    }

    /// <summary>
    /// Puts rows ahead of everything already in the secondary queue and keeps their list order;
    /// unlike EnqueueEnd, it does not remove existing copies.
    /// </summary>
    public void QRowsSec(List<R> rows)
    {
        lock (this)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                workerQSec.EnQueueFront(rows[rows.Count - 1 - i]);
            }
        }
    }

    public void QRowsPri(List<R> rows)
    {
        lock (this)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                workerQPri.EnQueueFront(rows[rows.Count - 1 - i]);
            }
        }
    }

    protected void QRowNew(R row)
    {
        // New rows are ignored unless queueNewRowsToWorker is set; otherwise they go to the end of
        // the primary queue, and any earlier copy there is removed.
        if (queueNewRowsToWorker)
        {
            lock (this)
            {
                workerQPri.EnqueueEnd(row);
            }
        }
    }

    /// <summary>Queues the row first; returns its pending update job (none: rows are queued, not jobs).</summary>
    public U QRowPriStart(int rowi)
    {
        lock (this)
        {
            // The row is looked up by its filtered index through ChcTrn_, which reads it from the
            // updater, so an updater must be set.
            workerQPri.EnQueueFront(ChcTrn_.getRowFiltered(rowi));
        }
        return default(U);
    }

    public void QRowPri(int rowi)
    {
        lock (this)
        {
            // Goes to the end of the primary queue after any earlier copy of the row is removed.
            workerQPri.EnqueueEnd(ChcTrn_.getRowFiltered(rowi));
        }
    }

    protected void removeItemFromQ(R row)
    {
        lock (this)
        {
            // Removes every copy of row from both queues.
            workerQPri.Remove(row);
            workerQSec.Remove(row);
        }
    }

    public void ClearQ()
    {
        if (workerQPri != null)
        {
            lock (this)
            {
                workerQPri.Clear();
                workerQSec.Clear();
            }
        }
    }

    public event Action<K, V> evClcFin;

    protected void onClcFin(K rowID, V v)
    {
        this.evClcFin?.Invoke(rowID, v);
    }
}
