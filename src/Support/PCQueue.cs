/*
 * A bounded producer–consumer queue: any thread adds items, and one background thread started by
 * the constructor takes them in order and passes each to onDequeued. Stop closes the queue to new
 * items and lets the consumer drain what remains; Dispose stops and then releases the collection.
 * Assign the callbacks right after construction, because the consumer is already running and an
 * item taken while onDequeued is null is discarded.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace SOLNOTEC.Support
{
    public class PCQueue<T> : IDisposable
    {
        public Action<T> onDequeued;
        public Action<string> onConsole;
        public Action<string, Exception> onException;


        string name { get; set; }

        Thread thread { get; set; }

        BlockingCollection<T> queue { get; set; }

        public PCQueue(string name, ThreadPriority priority = ThreadPriority.Normal, int max = 100)
        {
            this.name = name;
            // max is the capacity; once it is reached, Enqueue blocks and TryEnqueue returns
            // false.
            this.queue = new BlockingCollection<T>(max);

            this.thread = new Thread(dequeue)
            {
                IsBackground = true,
                Priority = priority
            };

            this.thread.Start();
        }

        /// <summary>
        /// A second call is harmless because it finds adding already completed. The join is skipped
        /// on the consumer thread, where a handler calling Stop would otherwise wait on itself, and
        /// it is limited to one second.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (this.queue.IsAddingCompleted) return;

                this.queue.CompleteAdding();

                if (!ReferenceEquals(Thread.CurrentThread, this.thread))
                    this.thread?.Join(1000);
            }
            catch (Exception)
            {
                // swallow
            }
        }
        public void Clear()
        {
            try
            {
                // Removes items without passing them to onDequeued; an item the consumer has
                // already taken still runs.
                while (this.queue.TryTake(out _, 0)) { }
            }
            catch (Exception ex) { 
                this.onException?.Invoke("PCQueue() - " + this.name + " - Clear() ", ex);
            }
        }

        public void Enqueue(T item)
        {
            try
            {
                // Logged before Add, so the line appears even when the add then fails because the
                // queue was stopped.
                this.onConsole?.Invoke(string.Format("PCQueue() - {0} - Enqueue({1})", this.name, item));
                this.queue.Add(item); // blocks if at capacity
            }
            catch (InvalidOperationException) { /* adding already completed */ }
            catch (Exception ex) {
                this.onException?.Invoke("PCQueue() - " + this.name + " - Enqueue() ", ex);
            }
        }

        public bool TryEnqueue(T item)
        {
            try
            {
                // Non-blocking: returns false if full or completed
                if (!this.queue.TryAdd(item, 0)) return false;

                this.onConsole?.Invoke(string.Format("PCQueue() - {0} - Enqueue({1})", this.name, item));

                return true; 
            }

            catch (InvalidOperationException) { return false; }
            catch (Exception ex)
            {
                this.onException?.Invoke("PCQueue() - " + this.name + " - TryEnqueue() ", ex);
                return false;
            }
        }
        /// <summary>
        /// GetConsumingEnumerable blocks while the queue is empty and ends once adding is completed
        /// and every remaining item has been taken, so items queued before Stop still reach
        /// onDequeued.
        /// </summary>
        void dequeue()
        {
            this.onConsole?.Invoke("PCQueue() - " + this.name + " - Dequeue() - LOOP STARTING");
            try
            {
                foreach (var item in this.queue.GetConsumingEnumerable())
                {
                    try { this.onDequeued?.Invoke(item); }
                    catch (Exception ex) {
                        // A failing handler is reported, and the loop goes on with the next item.
                        this.onException?.Invoke("PCQueue() - " + this.name + " - onDequeue(", ex);
                    }
                }
            }
            catch (ObjectDisposedException) 
            { 
                // normal on shutdown
            }
            catch (Exception ex)
            {
                this.onException?.Invoke("PCQueue() - " + this.name + " - Dequeue() ", ex);
            }

            this.onConsole?.Invoke("PCQueue() - " + this.name + " - Dequeue() - LOOP ENDED");

        }

        public void Dispose()
        {
            try
            {
                Stop();
                // If the consumer is still busy after Stop's one-second join, disposing here can
                // make its enumeration throw ObjectDisposedException, which dequeue treats as a
                // normal end.
                this.queue.Dispose();
            }
            catch (Exception ) { } //swallow errors
        }
    }
}
