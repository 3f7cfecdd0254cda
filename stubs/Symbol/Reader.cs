// Stand-in for the handheld's barcode scanner library (Symbol.dll): the scan engine.
// The scans come from the text file named by the environment variable TPD_SCANNER_FILE:
// each line appended to it while the program runs is one barcode read (what the file held
// when the first Reader was created is not; blank lines are passed over). A line waits in
// the file until a read is armed with Actions.Read (if several screens have one armed, the
// newest reader gets it); the read then completes with that line and ReadNotify is raised
// on the thread that armed it (the UI thread), as on the device. Without the variable no
// read ever completes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Symbol.Barcode
{
    public class Reader : IDisposable
    {
        static readonly string path = Environment.GetEnvironmentVariable("TPD_SCANNER_FILE");
        static readonly object sync = new object();
        static long position = -1;           // byte offset of the next unread line, shared by all readers
        static readonly List<Reader> live = new List<Reader>();   // in order of creation

        ReaderData pending;                  // the armed read, null when none
        int arms;                            // counts arms and cancels, so a stale delivery is dropped
        bool delivering;                     // a line is on its way to the UI thread
        ReaderData completed;                // the last completed read, until GetNextReaderData takes it
        SynchronizationContext context;
        Timer timer;

        public Reader()
        {
            Actions = new ReaderActions(this);
            Parameters = new ReaderParameters();
            lock (sync)
            {
                if (position < 0)
                    position = path != null && File.Exists(path) ? new FileInfo(path).Length : 0;
                live.Add(this);
            }
        }

        public ReaderActions Actions { get; private set; }
        public ReaderParameters Parameters { get; private set; }

        public event EventHandler ReadNotify;

        // Hands out the last completed read once; afterwards (and before any) a read whose
        // Result is NO_DATA, so a handler subscribed twice sees one successful read.
        public ReaderData GetNextReaderData()
        {
            lock (sync)
            {
                ReaderData data = completed;
                completed = null;
                return data ?? new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.MaximumLabel);
            }
        }

        public void Dispose()
        {
            lock (sync)
                live.Remove(this);
            Stop();
        }

        internal void Read(ReaderData data)
        {
            lock (sync)
            {
                Cancel();
                arms++;
                pending = data;
                data.IsPending = true;
                data.Result = Results.PENDING;
                data.Text = "";
                context = SynchronizationContext.Current;
                if (path != null && timer == null)
                    timer = new Timer(Poll, null, 100, 100);
            }
        }

        internal void Cancel()
        {
            lock (sync)
            {
                if (pending == null)
                    return;
                arms++;
                pending.IsPending = false;
                pending.Result = Results.CANCELED;
                pending = null;
            }
        }

        internal void Stop()
        {
            Timer t;
            lock (sync)
            {
                Cancel();
                t = timer;
                timer = null;
            }
            if (t != null)
                t.Dispose();
        }

        // Timer thread: when a read is armed and a new complete line is in the file,
        // hand it to the armed thread; the line is only taken from the file there.
        void Poll(object state)
        {
            string line;
            long start, next;
            int arm;
            SynchronizationContext ctx;
            lock (sync)
            {
                if (pending == null || delivering || NewerArmed() || !NextLine(out line, out next))
                    return;
                delivering = true;
                start = position;
                arm = arms;
                ctx = context;
            }
            if (ctx != null)
                ctx.Post(delegate { Deliver(arm, start, next, line); }, null);
            else
                Deliver(arm, start, next, line);
        }

        void Deliver(int arm, long start, long next, string line)
        {
            lock (sync)
            {
                delivering = false;
                // read flushed or re-armed, line taken by another reader, or a newer reader armed
                // meanwhile: the line stays in the file
                if (pending == null || arms != arm || position != start || NewerArmed())
                    return;
                position = next;
                completed = pending;
                pending = null;
                completed.Text = line;
                completed.Result = Results.SUCCESS;
                completed.IsPending = false;
            }
            EventHandler handler = ReadNotify;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        // When several screens have a read armed, the newest reader (the screen on top) gets the scan.
        bool NewerArmed()
        {
            for (int i = live.IndexOf(this) + 1; i < live.Count; i++)
                if (live[i].pending != null)
                    return true;
            return false;
        }

        // The next non-blank complete line after position (blank lines are passed over).
        static bool NextLine(out string line, out long next)
        {
            line = null;
            next = position;
            if (!File.Exists(path))
                return false;
            byte[] rest;
            using (FileStream f = new FileStream(path, FileMode.Open, FileAccess.Read,
                FileShare.ReadWrite | FileShare.Delete))
            {
                if (f.Length < position)
                    position = 0;    // the file was cut short: start over
                f.Position = position;
                rest = new byte[f.Length - position];
                int n = 0, r;
                while (n < rest.Length && (r = f.Read(rest, n, rest.Length - n)) > 0)
                    n += r;
                if (n < rest.Length)
                    Array.Resize(ref rest, n);
            }
            int from = 0, nl;
            while ((nl = Array.IndexOf(rest, (byte)'\n', from)) >= 0)
            {
                line = Encoding.UTF8.GetString(rest, from, nl - from).Trim('\r', '\n');
                from = nl + 1;
                if (line.Length > 0)
                {
                    next = position + from;    // blank lines before it go with it
                    return true;
                }
            }
            return false;
        }
    }

    public class ReaderActions
    {
        readonly Reader reader;

        internal ReaderActions(Reader reader) { this.reader = reader; }

        public void Enable() { }

        // Cancels the armed read and stops watching the file.
        public void Disable() { reader.Stop(); }

        // Cancels the armed read: IsPending false, Result CANCELED.
        public void Flush() { reader.Cancel(); }

        // Arms a read: pending until a new line arrives in the scanner file.
        public void Read(ReaderData data) { reader.Read(data); }
    }

    public class ReaderParameters
    {
        public ReaderParameters() { Feedback = new FeedbackParameters(); }
        public FeedbackParameters Feedback { get; private set; }
    }

    public class FeedbackParameters
    {
        public FeedbackParameters() { Success = new BeepParameters(); Fail = new BeepParameters(); }
        public BeepParameters Success { get; private set; }
        public BeepParameters Fail { get; private set; }
    }

    public class BeepParameters
    {
        public int BeepTime { get; set; }
    }
}
