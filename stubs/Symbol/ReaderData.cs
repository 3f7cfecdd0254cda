// Stand-in for the handheld's barcode scanner library (Symbol.dll): the data of one read.
using System;

namespace Symbol.Barcode
{
    public enum ReaderDataTypes { Text }

    public enum ReaderDataLengths { MaximumLabel }

    public class ReaderData : IDisposable
    {
        public ReaderData(ReaderDataTypes type, ReaderDataLengths length)
        {
            Result = Results.NO_DATA;
            Text = "";
        }

        public bool IsPending { get; internal set; }
        public Results Result { get; internal set; }
        public string Text { get; internal set; }

        public void Dispose() { }
    }
}
