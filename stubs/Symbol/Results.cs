// Stand-in for the handheld's barcode scanner library (Symbol.dll): the result codes of a read.
namespace Symbol
{
    public enum Results
    {
        SUCCESS = 0,
        PENDING,    // the read is armed and waits for a barcode
        CANCELED,   // the read was flushed, or the reader disabled or disposed
        NO_DATA     // no completed read to hand out
    }
}
